/*
 * A virtual joystick knob. Each frame, unless the character is auto-controlled, the knob follows a
 * touch on the left half of the screen and is clamped to MoveMaxDistance from its start. It
 * produces two outputs: MovePosiNorm, the unit vector from the start, and FiexdMovePosiNorm,
 * snapped to one of eight directions. With no left-half touch the knob returns to its start.
 */
using UnityEngine;

public class JoystackControlUI : MonoBehaviour
{
    [SerializeField]
    private float MoveMaxDistance = 150f;//按钮移动范围
	[SerializeField]
	private float ActiveMoveDistance = 1;//开始移动的最小距离
    [HideInInspector]
	public Vector3 MovePosiNorm=Vector3.zero;//控制角色移动模型
	[HideInInspector]
	public Vector3 FiexdMovePosiNorm=Vector3.zero;//角色位置固定每45度固定一次角度

	/// <summary>
	/// The local start position captured in Start; all distances are measured from here.
	/// </summary>
	private Vector3 Origin;
	private bool isDrag=false;
    private Vector2 TouchPosi;
	private float dis;

    public CharacterControl m_controll;

     void Start()
    {
        Origin = transform.localPosition;
    }

    void Update()
    {
        // While auto control is on, the knob and both outputs keep their last values.
        if (m_controll.m_autocontroll)
        {
            return;
        }
		TouchControlUI ();
		if (isDrag) {
            // The screen touch is converted through the UI camera so the knob sits under the
            // finger.
            transform.position = UICamera.currentCamera.ScreenToWorldPoint(TouchPosi);
        }
        dis = Vector3.Distance(transform.localPosition, Origin);
        if (dis >= MoveMaxDistance)
        {
            // Pulls the knob back onto the circle; an offset of (300, 0) with a limit of 150
            // becomes (150, 0).
            Vector3 Posi = Origin + (transform.localPosition - Origin) * MoveMaxDistance / dis;
            transform.localPosition = Posi;
        }
		// Inside ActiveMoveDistance of the start, the output is zero, giving a small dead zone.
		if (Vector3.Distance (transform.localPosition,Origin) > ActiveMoveDistance) {
			MovePosiNorm = (transform.localPosition - Origin).normalized;
		} 
		else {
			MovePosiNorm =Vector3.zero;
		}
		
		JudegAngleMove ();
    }

    /// <summary>
    /// TouchControlUI rewrites isDrag from the touches every frame, so NoDrag and YesDrag last only
    /// until the next Update.
    /// </summary>
    public void NoDrag()
    {
        isDrag = false;
    }

    public void YesDrag()
    {
        isDrag = true;
    }

    public void ReleaseOriginPosi()
    {
        transform.localPosition = Origin;
    }

	void JudegAngleMove(){
		// Atan of dy/dx gives only -90 to 90 degrees and cannot tell left from right by itself, so
		// the sign of the y offset picks the upper or lower half. The value 3.14 is used as pi.
		float at=Mathf.Atan((transform.localPosition.y-Origin.y)/(transform.localPosition.x-Origin.x));
		float atAngle=at*180/3.14f;
		float PositiveOrNagetive=(transform.localPosition - Origin).normalized.y;
		if (Vector3.Distance (transform.localPosition,Origin) > ActiveMoveDistance) {
			// In the upper half, a negative angle means the knob is up and to the left. An offset
			// of (-10, 3) gives atan(-0.3), about -16.7 degrees, which selects left. If no case
			// matches, as with a purely horizontal offset, FiexdMovePosiNorm keeps its previous
			// value.
			if(PositiveOrNagetive>=0){
				if((atAngle<-67.5&&atAngle>-90)||(atAngle>67.5&&atAngle<90)){
					FiexdMovePosiNorm=new Vector3(0f,.8f,0f);
				}
				else if(PositiveOrNagetive > 0&&atAngle<0&&atAngle>-22.5){//左
					FiexdMovePosiNorm=new Vector3(-1f,0f,0f);
				}
				else if(PositiveOrNagetive > 0&&atAngle<22.5&&atAngle>0){//右
					FiexdMovePosiNorm=new Vector3(1f,0f,0f);
				}
				else if((PositiveOrNagetive > 0&&atAngle<-22.5&&atAngle>-67.5)){//左上
					FiexdMovePosiNorm=new Vector3(-.65f,.65f,0f);
				}
				else if((PositiveOrNagetive > 0&&atAngle<67.5&&atAngle>22.5)){//右上
					FiexdMovePosiNorm=new Vector3(.65f,.65f,0f);
				}
			}
			else if(PositiveOrNagetive<=0){
				if((atAngle<-67.5&&atAngle>-90)||(atAngle>67.5&&atAngle<90)){
					FiexdMovePosiNorm=new Vector3(0f,-.8f,0f);
				}
				else if(PositiveOrNagetive < 0&&atAngle>0&&atAngle<22.5){//左
					FiexdMovePosiNorm=new Vector3(-1f,0f,0f);
				}
				else if(PositiveOrNagetive < 0&&atAngle>-22.5&&atAngle<0){//右
					FiexdMovePosiNorm=new Vector3(1f,0f,0f);
				}
				else if((PositiveOrNagetive < 0&&atAngle<67.5&&atAngle>22.5)){//左下
					FiexdMovePosiNorm=new Vector3(-.65f,-.65f,0f);
				}
				else if((PositiveOrNagetive < 0&&atAngle<-22.5&&atAngle>-67.5)){//右下
					FiexdMovePosiNorm=new Vector3(.65f,-.65f,0f);
				}
			}
		}
		else
		{
			FiexdMovePosiNorm=Vector3.zero;
		}
	}

	 /// <summary>
	 /// Uses the last active touch on the left half of the screen. If there is none, dragging stops
	 /// and the knob returns to its start every frame, and right-half touches are ignored.
	 /// </summary>
	 void TouchControlUI ()
    {
        bool isLeftTouch = false;

        foreach (Touch touchs in Input.touches)
        {
            if (touchs.phase == TouchPhase.Ended || touchs.phase == TouchPhase.Canceled)
            {

            }
            else
            {
                if (touchs.position.x < Screen.width / 2)
                {//左半屏触摸
                    isLeftTouch = true;
                    isDrag = true;
                    TouchPosi = touchs.position;
                }
            }

        }

        if (Input.touchCount == 0 || !isLeftTouch)
        {//没有触摸
            isDrag = false;
            ReleaseOriginPosi();
        }
    }

}
