/*
 * Previews wings from a dropdown: option 0 hides all wings and closes the dialog, and options 1–4
 * show wings 0–3 with a text naming how many special orange items each needs. The ShowWing is
 * looked up on the first change, under the model currently held by ReClothes.
 */
using UnityEngine;
//翅膀的预览
public class WingsDemo : MonoBehaviour {

    public UnityEngine.UI.Dropdown m_dropDownWings;
    public UnityEngine.UI.Text m_Text;
    public GameObject m_dialog;
    public ShowWing m_showwings;

    // Use this for initialization
    void Start () {
        m_dropDownWings.onValueChanged.AddListener(delegate { DropdownValueChanged(m_dropDownWings); });
    }
    private void DropdownValueChanged(UnityEngine.UI.Dropdown change) {
        
        if (m_showwings == null)
            m_showwings = FindObjectOfType<ReClothes>().AtInstantiateModel.GetComponentInChildren<ShowWing>();
        if (m_showwings != null)
        {
            // The dialog opens for every choice and is closed again only for option 0.
            m_dialog.SetActive(true);
            switch (change.value)
            {
                case 0:
                    m_dialog.SetActive(false);
                    m_showwings.HidenAllWIngs();
                    break;
                case 1:
                    m_Text.text = "You need to equip 1 special orange items";
                    m_showwings.ShowWingIndex(0);
                    break;
                case 2:
                    m_Text.text = "You need to equip 3 special orange items";
                    m_showwings.ShowWingIndex(1);
                    break;
                case 3:
                    m_Text.text = "You need to equip 4 special orange items";
                    m_showwings.ShowWingIndex(2);
                    break;
                case 4:
                    m_Text.text = "You need to equip 6 special orange items";
                    m_showwings.ShowWingIndex(3);
                    break;
            }
        }
    }

}
