/*
 * Registers the three opening scenes, each building its UI under the root that Cameras returns.
 * The scene named First shows a fade and builds Prefabs.InitCharacter. Loading shows a label
 * beside a Loading script. CharacterSelect sets up the turntable camera, the gender tabs, the
 * custom button, the name entry, the wing demo and the button that loads GamePrepare.
 */
using UnityEngine;
using static Build;

/// <summary>The first scene, Loading and CharacterSelect.</summary>
static class StartScenes
{
    public const string First = "Logo";

    public static void Register()
    {
        Engine.RegisterScene(First, () =>
        {
            GameObject ui = Cameras();
            // The fade's panel is the UIPanel added on the UI root itself.
            Add<UIfade>("Fade", ui).m_panel = Add<UIPanel>(ui);
            Add<InstantionPrefab>("InitCharacter", ui).prefabs = Prefabs.InitCharacter;
        });

        Engine.RegisterScene("Loading", () =>
        {
            GameObject ui = Cameras();
            Label("LoadingLabel", ui, "Loading...");
            Add<Loading>("Loading", ui);
        });

        Engine.RegisterScene("CharacterSelect", () =>
        {
            GameObject ui = Cameras();
            // Runs once a start: loads the saved gear into the bag after _InitCharacter's first run.
            Add<LoadSaveData>("SaveData", ui);

            GameObject turntable = Obj("Turntable");
            ReClothes clothes = Add<ReClothes>("ReClothes", ui);
            clothes.ModelPosi = Obj("ModelPosi", turntable).transform;
            RotationCar drag = Add<RotationCar>("Drag", ui);
            // The model stands at ModelPosi on no parent: a drag turns the camera around it.
            drag.m_Rotation = Obj("CameraPivot", turntable);
            Transform camera = GameObject.Find("Main Camera").transform;
            camera.SetParent(drag.m_Rotation.transform, false);
            // In pivot space the camera sits 0.5 up and 3 back, so turning the pivot moves it on a
            // circle of radius 3 around the model.
            camera.localPosition = new Vector3(0, 0.5f, -3);
            // m_valueadd is set by name with a float, 2f.
            Set(drag, "m_valueadd", 2f);

            // Both gender tabs pass 1, a different number from the town's tabs, which pass 2.
            clothes.ManToggle = Tab("Man", ui, 1);
            clothes.WomanToggle = Tab("Woman", ui, 1);
            clothes.ManToggle.GetComponent<UIButton>().onClick.Add(Call(clothes, "SetMan"));
            clothes.WomanToggle.GetComponent<UIButton>().onClick.Add(Call(clothes, "SetWoman"));
            clothes.m_charaterbt = Add<CustomCharater>("Custom", ui);

            GameObject name = Obj("Name", ui);
            UIInput input = Add<UIInput>(name);
            EditNamePlayer edit = Add<EditNamePlayer>(name);
            // One label serves as both the input's text and the name the editor reads.
            edit.m_name = input.label = Label("PlayerName", name);
            Button("Rename", ui, Call(edit, "ChangerName"));

            GameObject wings = Obj("Wings", ui);
            WingsDemo demo = Add<WingsDemo>(wings);
            demo.m_dropDownWings = Add<UnityEngine.UI.Dropdown>("WingDropdown", wings);
            demo.m_dialog = Obj("WingDialog", wings, false);
            demo.m_Text = Add<UnityEngine.UI.Text>("WingText", demo.m_dialog);

            // GamePrepare is the scene name that Town.Register registers.
            LoadScreen town = Add<LoadScreen>(Button("EnterTown", ui).gameObject);
            town.ScreenName = "GamePrepare";
            town.GetComponent<UIButton>().onClick.Add(Call(town, "LoadGameScreen"));
        });
    }
}
