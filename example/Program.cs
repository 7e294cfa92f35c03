// The host's part, as Unity would do it: builds what the game's scenes hold, runs the frames and turns
// the player's typed taps into the buttons' calls.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameStep = 0.1f;

    // The objects that the game's scenes hold, fields wired as the scenes would, in an empty world.
    public static void BuildScenes()
    {
        foreach (Object obj in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
        {
            Object.Destroy((GameObject)obj);
        }

        GameObject game = new GameObject("GameScript");
        game.AddComponent<GameScript>();
        Child("Canvas", game);
        new GameObject("InitState").AddComponent<InitState>();
        new GameObject("RateMe").AddComponent<RateMe_ConnectingWithPlayers>();
        GameObject references = new GameObject("ReferenceManager");
        references.AddComponent<SaveAndLoad>();
        references.AddComponent<ReferenceManager>();
        new GameObject("CurrencySystem").AddComponent<CurrencySystem>();

        GameObject levels = new GameObject("LevelSelection");
        levels.AddComponent<LevelSelectionManager>().levelButtons = Enumerable.Range(1, 3).Select(level => LevelButton(level, levels)).ToArray();
        levels.AddComponent<StarScoreManager>();
        new GameObject("SceneManagerController").AddComponent<SceneManagerController>();

        GameObject store = new GameObject("Store");
        Store_Controller storeController = store.AddComponent<Store_Controller>();
        storeController.tabs = new[] { "Balls", "Clubs", "Hats", "Tracks" }.Select(name => Tab(name, store)).ToArray();
        Purchaser purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        purchaser.storeController = storeController;
        purchaser.currencyLabel = Child("Coins", purchaser.gameObject).AddComponent<Text>();
        StoreSceneManager storeScene = new GameObject("StoreSceneManager").AddComponent<StoreSceneManager>();
        storeScene.LoadingScreen = Child("LoadingScreen", storeScene.gameObject);
        storeScene.LoadingScreen.SetActive(false);
        new GameObject("RemoveAds").AddComponent<RemoveAds>();
        new GameObject("RewardVideo").AddComponent<RewardVideo>();
        new GameObject("StorePrompt").AddComponent<StorePrompt>().gameObject.SetActive(false);

        SnapShotCreatorSimple snapShot = new GameObject("SnapShotCreator").AddComponent<SnapShotCreatorSimple>();
        snapShot.propPosition = new GameObject("Prop");
        snapShot.propPosition.transform.position = new Vector3 { x = 1f, z = 2f };
        // Prefabs are not in the scene: they wait under a hidden holder.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        snapShot.gameObjects = new[] { "Ball", "Club", "Flag" }.Select(name => Child(name, prefabs)).ToArray();
        snapShot.directory = "Screenshots/";
    }

    // An object by name, hidden ones too.
    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(go => go.name == name);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // A level button with its three stars, hidden until earned.
    static GameObject LevelButton(int level, GameObject levels)
    {
        GameObject button = Child("Level" + level, levels);
        button.AddComponent<LevelButton>().actualLevel = level;
        GameObject stars = Child("Stars", button);
        stars.tag = "Stars";
        for (int k = 0; k < 3; k++)
        {
            Child("Star", stars).SetActive(false);
        }
        return button;
    }

    // A store tab of three items, each locked behind its overlay; the first tab is open.
    static GameObject Tab(string name, GameObject store)
    {
        GameObject tab = Child(name, store);
        tab.AddComponent<ShopSelection>().items = Enumerable.Range(1, 3).Select(i => Child(name + i, tab)).ToArray();
        foreach (GameObject item in tab.GetComponent<ShopSelection>().items)
        {
            Child("Lock", item);
        }
        tab.SetActive(name == "Balls");
        return tab;
    }

    static void Main()
    {
        // As the game's player settings would.
        Application.identifier = "com.sportier.minigolf";
        BuildScenes();
        Engine.RunFrame(FrameStep);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (words[0] == "show")
                {
                    Show();
                }
                else if (words[0] == "key")
                {
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                }
                else
                {
                    Find(words[0]).SendMessage(words[1], words.Length > 2 ? words[2] : null);
                }
            }
            catch (Exception e)
            {
                // As Unity's console would: the error is logged and the game goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            RunFrames();
        }
    }

    // At least one frame, then more until no coroutine waits.
    public static void RunFrames()
    {
        do
        {
            Engine.RunFrame(FrameStep);
        }
        while (Engine.CoroutinesWaiting);
    }

    // The scene asked for last, then the active objects and their texts.
    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("Scene: " + (scene.name ?? "scene " + scene.buildIndex));
        foreach (GameObject root in Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(go => go.transform.parent == null))
        {
            Show(root.transform, "  ");
        }
    }

    static void Show(Transform t, string indent)
    {
        if (t.gameObject.activeSelf)
        {
            Text text = t.GetComponent<Text>();
            Console.WriteLine(indent + t.gameObject.name + (text == null ? "" : ": " + text.text));
            foreach (Transform child in t)
            {
                Show(child, indent + "  ");
            }
        }
    }
}
