using UnityEngine;

/// <summary>
/// On MoveCamera: follows the hero up to the furthest limit point opened so far, and puts the hero's
/// right edge (CharacterControl.MoveRightDown.x) at the camera's right side there, so the hero can
/// reach that point. IsLimitMove[i] opens LimitPosi[i]; the waves open the next ones as they are
/// cleared.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public Vector3[] LimitPosi;
    public bool[] IsLimitMove;
    private CharacterControl myControl;

    void Start()
    {
        myControl = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
    }

    void Update()
    {
        int open = 0;
        while (open + 1 < LimitPosi.Length && IsLimitMove[open + 1])
            open++;
        myControl.MoveRightDown.x = LimitPosi[open].x + Camera.main.orthographicSize * Screen.width / Screen.height;
        Vector3 posi = transform.position;
        posi.x = Mathf.Clamp(myControl.AtCharacterPrefab.transform.position.x, LimitPosi[0].x, LimitPosi[open].x);
        transform.position = posi;
    }
}
