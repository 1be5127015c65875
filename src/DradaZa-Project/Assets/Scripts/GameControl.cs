using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

    public static GameControl instance = null;

    public GameObject playerReference;

    [SerializeField] bool tempLock;

    [SerializeField] int maxFollowers;
    [SerializeField] int currentFollowers;

    [SerializeField] string endingSceneName;

    public bool[] isHappy;

    public float gameMusicMult = 0.5f;
    public float gameSFXMult = 0.5f;
    
    public int Follower_Count
    {
        set
        {
            this.currentFollowers = value;
        }
        get
        {
            return this.currentFollowers;
        }

    }

    public void IncrementFollowers()
    {
        currentFollowers++;

        if (currentFollowers >= maxFollowers)
        {
            playerReference.GetComponentInChildren<CameraProperty>().PlayZoomOut();
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishLoading;
    }
        
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishLoading;
    }

    void OnLevelFinishLoading(Scene scene, LoadSceneMode mode)
    {
        if(scene.name == "MainTitleScene")
        {
            this.playerReference = PlayerMove.instance.gameObject;
        }
    }

    public void LoadEndingScene()
    {
        SceneManager.LoadScene(endingSceneName);
    }

    void Awake()
    {
        if(instance == null)
        {
            // if not, set instance to this
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        //if instance already exists and it's not this:
        else if (instance != this)
        {
            // Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update () {
		
        GameObject.Find("FollowersFound").GetComponent<Text>().text = currentFollowers.ToString();
        GameObject.Find("TotalFollowers").GetComponent<Text>().text = maxFollowers.ToString();
	}
}
