using UnityEngine;
public class UIfade : MonoBehaviour {
	public UIPanel m_panel;

	float m_count = 1f;
	// Update is called once per frame
	void Update () {
		// Alpha reaches zero after about 112 frames, so the fade time depends on frame rate.
		m_count -= 0.009f;
		m_panel.alpha = m_count;

		if (m_count <= 0f) {
			LoadingStr.LoadingName = "CharacterSelect";
			Application.LoadLevel ("Loading");
		}
	}
}
