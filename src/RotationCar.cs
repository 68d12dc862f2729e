/*
 * Rotates the assigned object about its Y axis while the left mouse button is held. Each frame it
 * turns by m_valueadd, in a direction chosen by which side of the press point the cursor now is.
 */
using UnityEngine;

public class RotationCar : MonoBehaviour
{
    private Vector3 fTouch;//实时
    private Vector3 eTouch;//结束鼠标
    private bool m_firstclick = false;

    public GameObject m_Rotation;

    [SerializeField]
    private float m_valueadd = 0;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
        }
        if (Input.GetMouseButtonUp(0))
        {
            m_firstclick = false;
        }
        if (Input.GetMouseButton(0))
        {
            // The press point is recorded once per hold; the flag is cleared on release.
            if (!m_firstclick)
            {
                fTouch = Input.mousePosition;
                m_firstclick = true;
            }
            eTouch = Input.mousePosition;
            // Below 0.1 pixels of movement from the press point, nothing turns.
            if (Vector3.Distance(fTouch, Input.mousePosition) >= 0.1f)
            {
                // Cursor left of the press point turns by +m_valueadd each frame; right of it
                // turns by -m_valueadd.
                if (fTouch.x - eTouch.x > 0)
                {
                    m_Rotation.transform.Rotate(new Vector3(0, m_valueadd, 0));
                }
                if (fTouch.x - eTouch.x < 0)
                {
                    m_Rotation.transform.Rotate(new Vector3(0, -m_valueadd, 0));
                }
            }
        }
    }
}
