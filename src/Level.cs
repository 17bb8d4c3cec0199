/*
 * Scene component that exposes its inspector references through static properties and, on Start,
 * runs a PvEManager game. Start stores the instance first, then raises the static Load event so
 * listeners such as Marker reset their state, then creates and starts the manager. The manager's
 * GameOver event switches to the game-over panel. Every static accessor goes through Instance, so
 * they work only after Start has run in the current scene.
 */
using UnityEngine;
using System;
using AppodealAds.Unity.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Crosspromo;

public class Level : MonoBehaviour
{
    public AbilityManager abmanager;
    public Dock dock;
    public Marker marker;
    public Field fieldPrefab;
    public AbilityFactory abilityFactory;
    public TilesData tilesData;

    
    public static GameType Type { get; set; }
    public static int currLevel;

    static Level Instance { get; set; }

    void Awake()
    {
        // Shows ads with the flag value 16 when the scene wakes. PauseBtn_Click hides the same
        // value.
        Appodeal.show(16);


    }

    public static TilesData TilesData { get { return Instance.tilesData; } }

    /// <summary>
    /// The event is static, so subscriptions survive scene reloads. It is raised once per Start.
    /// </summary>
    public static event Action Load;

    public static AbilityManager AbilityManager
    {
        get
        {
            return Instance.abmanager;
        }
    }

    public static AbilityFactory AbilityFactory
    {
        get
        {
            return Instance.abilityFactory;
        }
    }

    public static Field FieldPrefab
    {
        get
        {
            return Instance.fieldPrefab;
        }
    }

    public static IDock Dock
    {
        get
        {
            return Instance.dock;
        }
    }

    public static Marker Marker
    {
        get
        {
            return Instance.marker;
        }
    }

    /// <summary>
    /// Converts the pointer to a world point 10 units in front of the main camera. The four
    /// variants below differ only by shifting x left by 7.5, 15, 25 or 35 pixels.
    /// </summary>
    public static Vector3 MousePosition
    {
        get
        {
            var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y,10f);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }
    }

    public static Vector3 MousePositionTwo
    {
        get
        {
            var mousePos = new Vector3(Input.mousePosition.x-7.5f, Input.mousePosition.y,10f);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }
    }

    public static Vector3 MousePositionThree
    {
        get
        {
            var mousePos = new Vector3(Input.mousePosition.x-15, Input.mousePosition.y,10f);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }
    }

    public static Vector3 MousePositionFour
    {
        get
        {
            var mousePos = new Vector3(Input.mousePosition.x-25, Input.mousePosition.y,10f);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }
    }

    public static Vector3 MousePositionFive
    {
        get
        {
            var mousePos = new Vector3(Input.mousePosition.x-35, Input.mousePosition.y,10f);
            return Camera.main.ScreenToWorldPoint(mousePos);
        }
    }

    /// <summary>
    /// Returns null if the current manager is not a PvEManager, because the cast uses as.
    /// </summary>
    public static PvEManager GameManager
    {
        get
        { 
            return Instance._gmanager as PvEManager;
        }
    }

    void Start()
    {
        Instance = this;
        // Raised after Instance is set, so handlers can use the static accessors. It also comes
        // before StartGame, so state that handlers reset is fresh when the game begins.
        OnLoad();
        InGameController.permissionCollider = true;
        _gmanager = new PvEManager();
        _gmanager.GameOver += GameManager_GameOver;
        _gmanager.StartGame();
    }

    void OnLoad()
    {
        if (Load != null)
            Load();
    }

    void GameManager_GameOver(object sender, SeaEventArgs e)
    {
        PanelHolder.Set(Panels.GameOver);
    }

    public static void Exit()
    {
        SceneManager.LoadScene("MainScene");
    }

    public static void Restart()
    {
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Does nothing in game-over mode. It remembers the previous panel so the pause panel can
    /// return to it, and it clears permissionCollider.
    /// </summary>
    public void PauseBtn_Click()
    {
        if (!InGameController.gameOverMode)
        {
            Panel prev = PanelHolder.Current;
            PanelHolder.Set(Panels.Pause);
            (PanelHolder.Current as PausePanel).LastPanel = prev;
            InGameController.permissionCollider = false;
            Appodeal.hide(16);
        }
    }

    private IGameManager _gmanager;
}
