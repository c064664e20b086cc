/*
 * Sets up a play scene on start. It empties the UI root and, when refreshObject is set, rebuilds
 * the level under GameRoot. It then creates a UI camera and a main camera if none with those names
 * exist, shows GameView with the chosen mode and stage 1, and looks up the player and mission
 * objects. RefreshObject works in two passes through one GSE_MainClass. It first records each
 * placed child's name, transform and movement options as integer tenths, then destroys those
 * children and instantiates fresh prefabs from Resources at the recorded values. The round trip
 * rounds each rebuilt object's position, rotation and scale to one decimal.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Handed to GameView through the options dictionary under the key "gameMode".
    /// </summary>
    public GameMode gameMode;
    private PlayerController _carControl;
    private GameView _gameView;
    private GameObject _missionObject;
    /// <summary>
    /// When false, Start leaves the objects under GameRoot exactly as they were placed in the
    /// scene.
    /// </summary>
    public bool refreshObject = true;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null without an active UIRoot, and the next line would then
        // throw. DestroyImmediate is needed in this loop because Destroy is deferred to the end of
        // the frame, so childCount would never drop and the loop would not end.
        GameObject uiRoot = GameObject.Find("UIRoot");
        while (uiRoot.transform.childCount > 0)
            DestroyImmediate(uiRoot.transform.GetChild(0).gameObject);

        // The rebuild runs before the cameras, the view and the lookups of Player and
        // MissionObject, so those lookups see the rebuilt hierarchy.
        if (refreshObject)
        {
            RefreshObject();
        }

        // A UI camera is built only when none named UICamera exists. It renders only the UI layer
        // and clears only depth, so it keeps the colour already in the frame instead of wiping it.
        if (GameObject.Find("UICamera") == null)
        {
            GameObject ui = Instantiate(new GameObject());
            ui.name = "UICamera";
            ui.transform.localPosition = new Vector3(640, 360, -1000);
            Camera cam = ui.AddComponent<Camera>();
            cam.clearFlags = CameraClearFlags.Depth;
            cam.cullingMask = 1 << LayerMask.NameToLayer("UI");
            cam.fieldOfView = 39.6f;
            cam.farClipPlane = 1200f;
        }

        // Fallback main camera, created only when none named MainCamera exists; it clears to a
        // solid colour and gets a CameraTraking component.
        if (GameObject.Find("MainCamera") == null)
        {
            GameObject camera = Instantiate(new GameObject());
            camera.name = "MainCamera";
            camera.transform.localPosition = new Vector3(3.23f, 48, -30.96f);
            camera.transform.localEulerAngles = new Vector3(52, 0, 0);
            Camera cameraComponent = camera.AddComponent<Camera>();
            cameraComponent.clearFlags = CameraClearFlags.SolidColor;
            camera.AddComponent<CameraTraking>();
        }

        // GameView reads these two options; the stage number is fixed at 1 here.
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("gameMode", gameMode);
        options.Add("stageNumber", 1);

        MonoSingleton<UIManager>.Instance.Show(GameView.GetViewName(), options);
        // Fetched after Show so that the view instance exists.
        _gameView = MonoSingleton<UIManager>.Instance.GetView<GameView>();

        // Throws if no active object is named Player. If that object lacks a PlayerController, the
        // field is simply left null.
        _carControl = GameObject.Find("Player").GetComponent<PlayerController>();

        // Transform.Find with a plain name searches only direct children, so MissionObject must be
        // a child of this controller's own object, not of GameRoot.
        _missionObject = transform.Find("MissionObject").gameObject;


        // Called only after the view has been shown and fetched above.
        _gameView.SetChild2();
    }

    void Update()
    {

    }

    /// <summary>
    /// Each value goes through multiplying by 10, rounding to an int, then dividing by 10 on
    /// rebuild. For example, a position x of 3.24 becomes 32.4, then 32, then 3.2. Math.Round sends
    /// halves to even, so 0.25 becomes 2.5, then 2, then 0.2.
    /// </summary>
    void RefreshObject()
    {

        GameObject rootObj = GameObject.Find("GameRoot");
        // Without a GameRoot there is no level to rebuild.
        if (rootObj == null)
            return;

        // Holds four lists that the capture pass fills and the rebuild pass reads back.
        GSE_MainClass levelEditor = new GSE_MainClass();


        if (rootObj != null)
        {
            Transform Root = rootObj.transform;
            // Each direct child of GameRoot picks a list by its exact name. A child with any other
            // name leaves subList null and is skipped together with its children.
            for (int subIndex = 0; subIndex < Root.childCount; subIndex++)
            {
                List<GSE_SubClass> subList = null;
                GameObject SubRoot = Root.GetChild(subIndex).gameObject;

                if (SubRoot.name.CompareTo("Plane") == 0)
                    subList = levelEditor.InGamePlane;
                if (SubRoot.name.CompareTo("Object") == 0)
                    subList = levelEditor.InGameObject;
                if (SubRoot.name.CompareTo("Player") == 0)
                    subList = levelEditor.InGamePlayer;
                if (SubRoot.name.CompareTo("MissionObject") == 0)
                    subList = levelEditor.InGameMissionObject;


                if (subList != null)
                    for (int index = 0; index < SubRoot.transform.childCount; index++)
                    {
                        Transform transform = SubRoot.transform.GetChild(index);
                        GSE_SubClass subClass = new GSE_SubClass();
                        // The whole name is kept, including any suffix after a space; the rebuild
                        // loads the prefab from only the text before the first space.
                        subClass.Name = transform.name;

                        if (subList == levelEditor.InGamePlayer)
                        {
                            // Player entries are always renamed, so the rebuild loads
                            // Prefabs/Ingame/Player/PlayerCar whatever the scene object was
                            // called.
                            subClass.Name = "PlayerCar";
                        }


                        // Nine integers in a fixed order: position xyz, rotation xyz, scale xyz,
                        // read back by indices 0 to 8. Euler angles lie between 0 and 360, so a
                        // rotation of -30 degrees is stored as 3300.
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localPosition.x * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localPosition.y * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localPosition.z * 10), 0));

                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localRotation.eulerAngles.x * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localRotation.eulerAngles.y * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localRotation.eulerAngles.z * 10), 0));

                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localScale.x * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localScale.y * 10), 0));
                        subClass.Transform.Add((int)System.Math.Round((transform.transform.localScale.z * 10), 0));

                        // Options are stored in the order move speed, wait time, distance. Objects
                        // without either component keep an empty Option list.
                        if (transform.GetComponent<CartObject>() != null)
                        {

                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<CartObject>()._moveVelo * 10), 0));
                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<CartObject>()._waitTime * 10), 0));
                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<CartObject>()._distance * 10), 0));
                        }

                        if (transform.GetComponent<PatrolCarObject>() != null)
                        {

                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<PatrolCarObject>()._moveVelo * 10), 0));
                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<PatrolCarObject>()._waitTime * 10), 0));
                            subClass.Option.Add((int)System.Math.Round((transform.GetComponent<PatrolCarObject>()._distance * 10), 0));
                        }

                        // The capture pass is complete for this object, so it is added to the list
                        // chosen by its container name.
                        subList.Add(subClass);
                    }
            }
        }

        // Clearing happens only after capture, so the recorded values come from the existing
        // instances. A missing container is skipped, and DestroyImmediate is used for the same
        // reason as in Start.
        List<string> findObjContent = new List<string>();
        findObjContent.Add("Object");
        findObjContent.Add("Plane");
        findObjContent.Add("Player");
        findObjContent.Add("MissionObject");

        for (int i = 0; i < findObjContent.Count; i++)
        {
            Transform trs = rootObj.transform.Find(findObjContent[i]);
            if (trs != null)
            {
                while (trs.childCount > 0)
                    DestroyImmediate(trs.GetChild(0).gameObject);
            }
        }


        // The rebuild order is Plane, Player, Object, MissionObject, whatever the order of
        // GameRoot's children. An entry named "Road 2" loads Prefabs/Ingame/Plane/Road. If no such
        // prefab exists, Resources.Load returns null and Instantiate throws.
        for (int i = 0; i < levelEditor.InGamePlane.Count; i++)
        {
            GSE_SubClass levelEditorRoot = levelEditor.InGamePlane[i];
            string topName = "Plane";
            string name = levelEditorRoot.Name;
            string objName = levelEditorRoot.Name.Split(' ')[0];
            GameObject gameObject = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/" + topName + "/" + objName), rootObj.transform.Find(topName));
            // Restoring the full recorded name means a later rebuild resolves to the same prefab
            // again.
            gameObject.name = name;
            // Dividing by 10 turns the stored tenths back into units.
            gameObject.transform.localPosition = new Vector3(levelEditorRoot.Transform[0], levelEditorRoot.Transform[1], levelEditorRoot.Transform[2]) / 10;
            // Angles come back in degrees, so a stored 3300 becomes 330 degrees, which is the same
            // orientation as -30 degrees.
            gameObject.transform.localEulerAngles = new Vector3(levelEditorRoot.Transform[3], levelEditorRoot.Transform[4], levelEditorRoot.Transform[5]) / 10;
            gameObject.transform.localScale = new Vector3(levelEditorRoot.Transform[6], levelEditorRoot.Transform[7], levelEditorRoot.Transform[8]) / 10;

            // Option indices 0 to 2 are read whenever the new instance carries the component. They
            // were stored only if the scene object had a CartObject or PatrolCarObject, so prefab
            // and scene must agree.
            if (gameObject.GetComponent<CartObject>() != null)
            {
                gameObject.GetComponent<CartObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<CartObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<CartObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }

            if (gameObject.GetComponent<PatrolCarObject>() != null)
            {
                gameObject.GetComponent<PatrolCarObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }



        }
        // Same steps as the plane loop; each new instance is parented under the Player container
        // and loads the PlayerCar prefab.
        for (int i = 0; i < levelEditor.InGamePlayer.Count; i++)
        {
            GSE_SubClass levelEditorRoot = levelEditor.InGamePlayer[i];
            string topName = "Player";
            string name = levelEditorRoot.Name;
            string objName = levelEditorRoot.Name.Split(' ')[0];
            GameObject gameObject = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/" + topName + "/" + objName), rootObj.transform.Find(topName));
            gameObject.name = name;
            gameObject.transform.localPosition = new Vector3(levelEditorRoot.Transform[0], levelEditorRoot.Transform[1], levelEditorRoot.Transform[2]) / 10;
            gameObject.transform.localEulerAngles = new Vector3(levelEditorRoot.Transform[3], levelEditorRoot.Transform[4], levelEditorRoot.Transform[5]) / 10;
            gameObject.transform.localScale = new Vector3(levelEditorRoot.Transform[6], levelEditorRoot.Transform[7], levelEditorRoot.Transform[8]) / 10;

            if (gameObject.GetComponent<CartObject>() != null)
            {
                gameObject.GetComponent<CartObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<CartObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<CartObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }

            if (gameObject.GetComponent<PatrolCarObject>() != null)
            {
                gameObject.GetComponent<PatrolCarObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }
        }
        // Same steps as the plane loop, with prefabs loaded from and parented under Object.
        for (int i = 0; i < levelEditor.InGameObject.Count; i++)
        {
            GSE_SubClass levelEditorRoot = levelEditor.InGameObject[i];
            string topName = "Object";
            string name = levelEditorRoot.Name;
            string objName = levelEditorRoot.Name.Split(' ')[0];
            GameObject gameObject = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/" + topName + "/" + objName), rootObj.transform.Find(topName));
            gameObject.name = name;
            gameObject.transform.localPosition = new Vector3(levelEditorRoot.Transform[0], levelEditorRoot.Transform[1], levelEditorRoot.Transform[2]) / 10;
            gameObject.transform.localEulerAngles = new Vector3(levelEditorRoot.Transform[3], levelEditorRoot.Transform[4], levelEditorRoot.Transform[5]) / 10;
            gameObject.transform.localScale = new Vector3(levelEditorRoot.Transform[6], levelEditorRoot.Transform[7], levelEditorRoot.Transform[8]) / 10;

            if (gameObject.GetComponent<CartObject>() != null)
            {
                gameObject.GetComponent<CartObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<CartObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<CartObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }

            if (gameObject.GetComponent<PatrolCarObject>() != null)
            {
                gameObject.GetComponent<PatrolCarObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }
        }
        // Same steps again for MissionObject; these instances go under GameRoot's MissionObject,
        // not the child that Start later looks up on this controller.
        for (int i = 0; i < levelEditor.InGameMissionObject.Count; i++)
        {
            GSE_SubClass levelEditorRoot = levelEditor.InGameMissionObject[i];
            string topName = "MissionObject";
            string name = levelEditorRoot.Name;
            string objName = levelEditorRoot.Name.Split(' ')[0];
            GameObject gameObject = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ingame/" + topName + "/" + objName), rootObj.transform.Find(topName));
            gameObject.name = name;
            gameObject.transform.localPosition = new Vector3(levelEditorRoot.Transform[0], levelEditorRoot.Transform[1], levelEditorRoot.Transform[2]) / 10;
            gameObject.transform.localEulerAngles = new Vector3(levelEditorRoot.Transform[3], levelEditorRoot.Transform[4], levelEditorRoot.Transform[5]) / 10;
            gameObject.transform.localScale = new Vector3(levelEditorRoot.Transform[6], levelEditorRoot.Transform[7], levelEditorRoot.Transform[8]) / 10;

            if (gameObject.GetComponent<CartObject>() != null)
            {
                gameObject.GetComponent<CartObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<CartObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<CartObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }

            if (gameObject.GetComponent<PatrolCarObject>() != null)
            {
                gameObject.GetComponent<PatrolCarObject>()._moveVelo = levelEditorRoot.Option[0] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._waitTime = levelEditorRoot.Option[1] / 10f;
                gameObject.GetComponent<PatrolCarObject>()._distance = levelEditorRoot.Option[2] / 10f;

            }
        }

    }
}
