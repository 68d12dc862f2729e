using UnityEngine;

/// <summary>
/// On MoveCamera: follows the hero and moves the hero's right edge (CharacterControl.MoveRightDown.x)
/// on to the furthest limit point opened so far. IsLimitMove[i] opens LimitPosi[i]; the waves open
/// the next ones as they are cleared.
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
        while (open + 1 < LimitPosi.Length && open + 1 < IsLimitMove.Length && IsLimitMove[open + 1])
            open++;
        myControl.MoveRightDown.x = LimitPosi[open].x;
        Vector3 posi = transform.position;
        posi.x = Mathf.Clamp(myControl.AtCharacterPrefab.transform.position.x, LimitPosi[0].x, LimitPosi[open].x);
        transform.position = posi;
    }
}
