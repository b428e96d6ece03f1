/*
 * Sets up one level scene from saved choices. Awake picks which of five vehicle objects becomes
 * the player, using the saved integer under key "T". Start restores the time scale and hides every
 * level root. The first Update reads LevelsController.LevelNo and configures that level once: it
 * shows one level root, enables a cargo child on the vehicle, sets weather, lighting and terrain
 * and road materials, places the vehicle at a spawn point, and then disables the component. At the
 * end of each Update call the chosen player is handed to the RCCCarCamera, the static playerSTAT
 * and PlayUI.player. The music methods are button handlers that swap the clip of one AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Replaced in Awake by a tag lookup, so any Inspector value is discarded.
    /// </summary>
    public GameObject MainCam;
	
	/// <summary>
	/// Update indexes this array with LevelNo for levels 1 to 9, uses index 0 for level 10, and
	/// uses LevelNo minus 1 for levels 11 to 20, so it needs at least 20 entries. For example,
	/// level 12 shows levels[11].
	/// </summary>
	public GameObject[] levels;

    /// <summary>
    /// The vehicle in use. It starts as the Inspector reference and may be replaced in Awake by one
    /// of the alternatives below.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Alternative vehicles chosen in Awake by the saved "T" values 2 to 5.
    /// </summary>
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject player5;

    /// <summary>
    /// Static copy of the chosen player, assigned at the end of Update so other classes can reach
    /// it without a reference to this component.
    /// </summary>
    public static GameObject playerSTAT;

    /// <summary>
    /// Set to 0.1 by night and Evening; day never restores it.
    /// </summary>
    public Light dirlight;

    public GameObject playerOneBody;
    public GameObject Player5Body;

    public Material nightOne;
    public Material dayOne;
    public Material EveningOne;
    public Material SnowyOne;
    /// <summary>
    /// Scene-wide rain object. Rain activates it together with the player's own Rain child.
    /// </summary>
    public GameObject rain;

    /// <summary>
    /// Each texture array becomes the terrain's whole layer list, one layer per element, in array
    /// order.
    /// </summary>
    public Texture2D[] GreeneryTexture;
    public Texture2D[] MuddyTexture;
    public Texture2D[] SnowyTexture;

    public Terrain trn;

    /// <summary>
    /// Only the first six entries are used, and each must have a MeshRenderer.
    /// </summary>
    public GameObject[] roads;

    public Material SnowRoad;
    public Material grassRoad;

    /// <summary>
    /// Must carry an AudioSource; every music handler looks it up on each call.
    /// </summary>
    public GameObject Music;
    public AudioClip music1;
    public AudioClip music2;
    public AudioClip music3;

    public GameObject selectMusicPanel;

    /// <summary>
    /// Spawn transforms. The level-to-spawn mapping is not by name: Pos1 serves levels 1, 6 and 10,
    /// Pos5 serves 4, Pos6 serves 5, Pos9 serves 8 and Pos10 serves 9. Pos2, Pos3, Pos7 and Pos11
    /// to Pos20 serve the level of the same number.
    /// </summary>
    public GameObject Pos6;
    public GameObject Pos9;
    public GameObject Pos10;
    public GameObject Pos2;
    public GameObject Pos3;
    public GameObject Pos5;
    public GameObject Pos7;
    public GameObject Pos1;


    public GameObject Pos11;
    public GameObject Pos12;
    public GameObject Pos13;
    public GameObject Pos14;
    public GameObject Pos15;
    public GameObject Pos16;
    public GameObject Pos17;
    public GameObject Pos18;
    public GameObject Pos19;
    public GameObject Pos20;

     /// <summary>
     /// One-shot guard for the level setup in Update. Start sets it true and any matched level
     /// branch clears it, so at most one branch runs.
     /// </summary>
     private bool changePosition;
    void Awake()
    {
        // FindGameObjectWithTag returns null when no object carries the tag. The GetComponent
        // calls on MainCam in Update would then throw.
        MainCam = GameObject.FindGameObjectWithTag("RccMainCamera");

        // GetInt returns 0 when the key was never saved. In that case no branch matches and player
        // stays the Inspector reference without being activated here. With T = 3, player becomes
        // player3 and is activated.
        if (PlayerPrefs.GetInt("T") == 1)
        {
            // Value 1 keeps the Inspector-assigned vehicle rather than reassigning it.
            player.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("T") == 2)
        {
            player = player2;
            player.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("T") == 3)
        {
            player = player3;
            player.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("T") == 4)
        {
            player = player4;
            player.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("T") == 5)
        {
            player = player5;
            player.SetActive(true);
        }
    }
	// Use this for initialization
	void Start ()
    {
        // Time.timeScale is global and persists across scene loads, so it is reset to normal speed
        // before play starts.
        Time.timeScale = 1;

		// Hides every level root so that the branch in Update can show exactly one.
		for (int i = 0; i < levels.Length; i++)
		{
			levels [i].SetActive (false);
		}		
		changePosition = true;
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Each branch follows the same pattern: show one level root, enable a cargo child found by
		// name with Transform.Find, apply environment helpers, move the vehicle to a spawn pose,
		// then disable this component. Transform.Find only searches by path below the player, and
		// a missing child makes the chained gameObject access throw. If LevelNo matches no branch,
		// changePosition stays true and Update keeps running every frame.
		if (LevelsController.LevelNo == 1 && changePosition) 
		{
			// Levels 1 to 9 use the level number directly as the array index, leaving index 0 for
			// level 10.
			levels [1].gameObject.SetActive (true);
            player.transform.Find("Barrels").gameObject.SetActive(true);
            Rain();
            day();
            ChangeMaterialsForGreenery();
            player.transform.position = Pos1.transform.position;
            player.transform.rotation = Pos1.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
		}
        if (LevelsController.LevelNo == 2 && changePosition)
        {
            levels[2].gameObject.SetActive(true);
            player.transform.Find("Wood").gameObject.SetActive(true);
            // night sets ambientIntensity to 0, but ChangeMaterialsForGreenery then sets it to 1,
            // so the final ambient here is 1. The dim directional light and the night skybox
            // remain.
            night();
            Rain();
            ChangeMaterialsForGreenery();
            player.transform.position = Pos2.transform.position;
            player.transform.rotation = Pos2.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 3 && changePosition)
        {
            levels[3].gameObject.SetActive(true);
            player.transform.Find("WoodenCrate").gameObject.SetActive(true);
            // Evening sets ambient to 0.07 and ChangeMaterialsForMud then raises it to 1. In level
            // 4 the order is reversed, so the ambient ends at 0.07.
            Evening();
            ChangeMaterialsForMud();
            player.transform.position = Pos3.transform.position;
            player.transform.rotation = Pos3.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }

        if (LevelsController.LevelNo == 4 && changePosition)
        {
            levels[4].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Rain();
            Evening();
            player.transform.Find("BigCargo").gameObject.SetActive(true);
            // The heavier mass and the camera height and distance are written to the components
            // themselves. They stay in effect for the rest of this scene.
            player.GetComponent<Rigidbody>().mass = 5000f;
            MainCam.GetComponent<RCCCarCamera>().height = 6.34f;
            MainCam.GetComponent<RCCCarCamera>().distance = 6.92f;
            player.transform.position = Pos5.transform.position;
            player.transform.rotation = Pos5.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 5 && changePosition)
        {
            levels[5].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Evening();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos6.transform.position;
            player.transform.rotation = Pos6.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 6 && changePosition)
        {
            levels[6].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Rain();
            player.transform.Find("BigCargo").gameObject.SetActive(true);
            player.GetComponent<Rigidbody>().mass = 5000f;
            MainCam.GetComponent<RCCCarCamera>().height = 6.34f;
            MainCam.GetComponent<RCCCarCamera>().distance = 6.92f;
            // Level 6 reuses the Pos1 spawn point, as levels 1 and 10 do.
            player.transform.position = Pos1.transform.position;
            player.transform.rotation = Pos1.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 7 && changePosition)
        {
            levels[7].gameObject.SetActive(true);
            // The snow helper also sets the SnowyOne skybox and the player's Snow child, so this
            // level needs no separate lighting call.
            ChangeMaterialsForSnow();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos7.transform.position;
            player.transform.rotation = Pos7.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }


        if (LevelsController.LevelNo == 8 && changePosition)
        {

            levels[8].gameObject.SetActive(true);
            ChangeMaterialsForSnow();
            player.transform.position = Pos9.transform.position;
            player.transform.rotation = Pos9.transform.rotation;
            player.transform.Find("Wood").gameObject.SetActive(true);
            player.SetActive(true);

            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 9 && changePosition)
        {
            levels[9].gameObject.SetActive(true);
            ChangeMaterialsForSnow();
            player.transform.position = Pos10.transform.position;
            player.transform.rotation = Pos10.transform.rotation;
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 10 && changePosition)
        {
            // Level 10 uses index 0. From level 11 onward the index is LevelNo minus 1.
            levels[0].gameObject.SetActive(true);
            player.transform.Find("WoodenCrate").gameObject.SetActive(true);
            day();
            ChangeMaterialsForGreenery();
            player.transform.position = Pos1.transform.position;
            player.transform.rotation = Pos1.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }

        if (LevelsController.LevelNo == 11 && changePosition)
        {
            // Index 10 for level 11, continuing the LevelNo minus 1 pattern.
            levels[10].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Rain();
            player.transform.Find("Barrels").gameObject.SetActive(true);
            player.transform.position = Pos11.transform.position;
            player.transform.rotation = Pos11.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 12 && changePosition)
        {
            levels[11].gameObject.SetActive(true);
            Rain();
            day();
            ChangeMaterialsForGreenery();
            player.transform.Find("Wood").gameObject.SetActive(true);
            player.transform.position = Pos12.transform.position;
            player.transform.rotation = Pos12.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 13 && changePosition)
        {
            levels[12].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Rain();
            Evening();
            player.transform.Find("WoodenCrate").gameObject.SetActive(true);
            player.transform.position = Pos13.transform.position;
            player.transform.rotation = Pos13.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 14 && changePosition)
        {
            levels[13].gameObject.SetActive(true);
            ChangeMaterialsForSnow();
            player.transform.Find("BigCargo").gameObject.SetActive(true);
            player.transform.position = Pos14.transform.position;
            player.transform.rotation = Pos14.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 15 && changePosition)
        {
            levels[14].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            Evening();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos15.transform.position;
            player.transform.rotation = Pos15.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        
        if (LevelsController.LevelNo == 16 && changePosition)
        {
            levels[15].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            player.transform.Find("Wood").gameObject.SetActive(true);
            player.transform.position = Pos16.transform.position;
            player.transform.rotation = Pos16.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 17 && changePosition)
        {
            levels[16].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos17.transform.position;
            player.transform.rotation = Pos17.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 18 && changePosition)
        {
            levels[17].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos18.transform.position;
            player.transform.rotation = Pos18.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 19 && changePosition)
        {
            levels[18].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            player.transform.Find("Wood").gameObject.SetActive(true);
            player.transform.position = Pos19.transform.position;
            player.transform.rotation = Pos19.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }
        if (LevelsController.LevelNo == 20 && changePosition)
        {
            levels[19].gameObject.SetActive(true);
            ChangeMaterialsForMud();
            player.transform.Find("SandBag").gameObject.SetActive(true);
            player.transform.position = Pos20.transform.position;
            player.transform.rotation = Pos20.transform.rotation;
            player.SetActive(true);
            changePosition = false;
            this.enabled = false;
        }


       
        // These hand-offs run on every Update call while the component is enabled. Setting
        // this.enabled to false stops only later frames, so in the frame a level branch matches
        // they still run once with the final player.
        MainCam.GetComponent<RCCCarCamera>().playerCar = player.transform;
        playerSTAT = player;
        PlayUI.player = player;
    }
    /// <summary>
    /// Changes only the skybox. Light intensity and ambient keep whatever values they already had.
    /// </summary>
    public void day()
    {
        RenderSettings.skybox = dayOne;
    }
    public void night()
    {
        // Dims the directional light and enables the player's child named FL; the same child is
        // enabled by Evening.
        dirlight.intensity = 0.1f;
        RenderSettings.ambientIntensity = 0f;
        player.transform.Find("FL").gameObject.SetActive(true);
        RenderSettings.skybox = nightOne;
    }
    public void Evening()
    {
        // Same as night, except ambient is 0.07 instead of 0. Any later terrain helper overrides
        // this to 1.
        dirlight.intensity = 0.1f;
        RenderSettings.ambientIntensity = 0.07f;
        player.transform.Find("FL").gameObject.SetActive(true);
        RenderSettings.skybox = EveningOne;
    }
    public void Rain()
    {
        // Requires a direct child named Rain on the current player. Otherwise the chained call
        // throws.
        player.transform.Find("Rain").gameObject.SetActive(true);
        rain.SetActive(true);
    }
    public void ChangeMaterialsForMud()
    {
        // Builds a new layer list of the same length, one fresh SplatPrototype per texture with
        // default settings. An empty MuddyTexture array leaves the terrain with no layers.
        SplatPrototype[] splatNewTextures = new SplatPrototype[MuddyTexture.Length];
        for (int i = 0; i < MuddyTexture.Length; i++)
        {
            splatNewTextures[i] = new SplatPrototype();
            splatNewTextures[i].texture = MuddyTexture[i];

        }
        // Assigning the array replaces all existing terrain layers at once; it does not merge with
        // them.
        trn.terrainData.splatPrototypes = splatNewTextures;
        RenderSettings.ambientIntensity = 1f;
        // Mud and greenery both use grassRoad; only the snow helper picks a different road
        // material.
        roads[0].GetComponent<MeshRenderer>().material = grassRoad;
        roads[1].GetComponent<MeshRenderer>().material = grassRoad;
        roads[2].GetComponent<MeshRenderer>().material = grassRoad;
        roads[3].GetComponent<MeshRenderer>().material = grassRoad;
        roads[4].GetComponent<MeshRenderer>().material = grassRoad;
        roads[5].GetComponent<MeshRenderer>().material = grassRoad;
    }
    public void ChangeMaterialsForSnow()
    {
        // Same layer rebuild as the mud helper, using the snow textures.
        SplatPrototype[] splatNewTextures = new SplatPrototype[SnowyTexture.Length];
        for (int i = 0; i < SnowyTexture.Length; i++)
        {
            splatNewTextures[i] = new SplatPrototype();
            splatNewTextures[i].texture = SnowyTexture[i];

        }

        trn.terrainData.splatPrototypes = splatNewTextures;
        // This is the only place SnowyOne is applied, so every snow level gets this skybox from
        // here.
        RenderSettings.skybox = SnowyOne;
        player.transform.Find("Snow").gameObject.SetActive(true);
        RenderSettings.ambientIntensity = 1f;
        roads[0].GetComponent<MeshRenderer>().material = SnowRoad;
        roads[1].GetComponent<MeshRenderer>().material = SnowRoad;
        roads[2].GetComponent<MeshRenderer>().material = SnowRoad;
        roads[3].GetComponent<MeshRenderer>().material = SnowRoad;
        roads[4].GetComponent<MeshRenderer>().material = SnowRoad;
        roads[5].GetComponent<MeshRenderer>().material = SnowRoad;
    }
    public void ChangeMaterialsForGreenery()
    {
        SplatPrototype[] splatNewTextures = new SplatPrototype[GreeneryTexture.Length];
        for (int i = 0; i < GreeneryTexture.Length; i++)
        {
            splatNewTextures[i] = new SplatPrototype();
            splatNewTextures[i].texture = GreeneryTexture[i];

        }
        // Road materials and terrain layers are independent, so their order in this method does
        // not matter.
        roads[0].GetComponent<MeshRenderer>().material = grassRoad;
        roads[1].GetComponent<MeshRenderer>().material = grassRoad;
        roads[2].GetComponent<MeshRenderer>().material = grassRoad;
        roads[3].GetComponent<MeshRenderer>().material = grassRoad;
        roads[4].GetComponent<MeshRenderer>().material = grassRoad;
        roads[5].GetComponent<MeshRenderer>().material = grassRoad;
        trn.terrainData.splatPrototypes = splatNewTextures;
        RenderSettings.ambientIntensity = 1f;
    }
    /// <summary>
    /// Shows the music choice panel. Each music handler hides it again after switching the clip.
    /// </summary>
    public void onSelectMusicButton()
    {
        selectMusicPanel.SetActive(true);
    }
    public void onMusic1()
    {
        // Disabling the AudioSource stops it. Re-enabling it after the clip swap restarts playback
        // from the beginning only if the source has Play On Awake set.
        Music.GetComponent<AudioSource>().enabled = false;
        Music.GetComponent<AudioSource>().clip = music1;
        Music.GetComponent<AudioSource>().enabled = true;
        selectMusicPanel.SetActive(false);
    }
    public void onMusic2()
    {
        // Same sequence as onMusic1, with music2.
        Music.GetComponent<AudioSource>().enabled = false;
        Music.GetComponent<AudioSource>().clip = music2;
        Music.GetComponent<AudioSource>().enabled = true;
        selectMusicPanel.SetActive(false);
    }
    public void onMusic3()
    {
        // Same sequence as onMusic1, with music3.
        Music.GetComponent<AudioSource>().enabled = false;
        Music.GetComponent<AudioSource>().clip = music3;
        Music.GetComponent<AudioSource>().enabled = true;
        selectMusicPanel.SetActive(false);
    }
}
