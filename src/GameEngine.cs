/*
 * Drives one round of play. Start builds three wall pairs, two looping cloud strips and the score
 * text, then holds the tutorial state until the first tap, click, Space or Up arrow. The gameOver
 * and tutorial flags, gameSpeed, points and firstnewwall are shared: the hero, wall, scenery, text
 * and game-over scripts read or change them. The hero calls Lose on a terrain hit, which stops
 * scrolling, saves a new best to PlayerPrefs and fills the result text. OnGUI draws a black
 * fade-in and a short white flash on loss.
 */
using UnityEngine;

public class GameEngine : MonoBehaviour
{

    public GameObject[] clouds;
    public GameObject wall;
    public TextMesh pts;
    public TextMesh maxpts;
    int highscore;
    public int points;
    public float gameSpeed;
    void Awake() {
        // The default of -1 applies when no score is saved, so any score of 0 or more beats it on
        // the first loss.
        highscore = PlayerPrefs.GetInt("Score", -1);
        points = 0;
        newhs = false;
        cameraSetup = Camera.main.GetComponent<CameraSetup>();
    }
    CameraSetup cameraSetup;
    public bool gameOver;
    public bool tutorial;
    float timer;
    float transition;
    public bool newhs;
    public bool firstnewwall;
    // Use this for initialization
    void Start()
    {
        // The strips start 9.6 units apart, the same spacing Update keeps when it wraps them.
        clouds[1].transform.position = new Vector3(9.6f, clouds[1].transform.position.y, clouds[1].transform.position.z);
        clouds[0].transform.position = new Vector3(0, clouds[0].transform.position.y, clouds[0].transform.position.z);

        for (int i = 0; i < 3; i++)
        {
            // Columns sit at 1, 2 and 3 times the screen width divided by 1.8. For 12.8 units that
            // gives about 7.1, 14.2 and 21.3.
            float x = (i+1) * (cameraSetup.GetScreenSizeInUnits().x / 1.8f);
            // The top piece goes between 0.65 and 0.835 of the screen height above centre.
            float y = Random.Range(1.3f * cameraSetup.GetScreenSizeInUnits().y / 2, 1.67f * cameraSetup.GetScreenSizeInUnits().y / 2);
            
            
            // The bottom piece lies 6.83 + 1.95..2.2 + 0.12, that is 8.9 to 9.15 units, below the
            // top piece. Wall.cs repeats this formula for new pairs.
            float y2 = y - 6.83f - (Random.Range(1.95f,2.2f)) - .12f; 


            GameObject go = Instantiate(wall) as GameObject;
            go.transform.position = new Vector3(x, y, 4);
            go = Instantiate(wall) as GameObject;
            go.transform.position = new Vector3(x, y2, 4);
        }

        // Both score texts sit near the top-right corner, and points2 is shifted 0.05 left and up
        // with a different z.
        GameObject.Find("points").transform.position = new Vector3(cameraSetup.GetScreenSizeInUnits().x / 2 - 0.18f, cameraSetup.GetScreenSizeInUnits().y / 2 - 0.65f, -3f);
        GameObject.Find("points2").transform.position = new Vector3(cameraSetup.GetScreenSizeInUnits().x / 2 - 0.18f - 0.05f, cameraSetup.GetScreenSizeInUnits().y / 2 - 0.65f + 0.05f, -4f);
        gameOver = false;
        tutorial = true;

        timer = -1;
        transition = 1;
        firstnewwall = true;

        // -1 matches no index, so the first pick in RandomEnviro is unrestricted.
        lastEnviro = -1;
        RandomEnviro();
    }


    // Update is called once per frame
    void Update()
    {
        if (!gameOver && !tutorial)
        {
            clouds[0].transform.position -= new Vector3(gameSpeed * Time.deltaTime, 0, 0);
            clouds[1].transform.position -= new Vector3(gameSpeed * Time.deltaTime, 0, 0);

            // A strip that has moved 9.6 units left is placed 9.6 past the other strip, so the
            // pair stays end to end.
            if (clouds[0].transform.position.x <= -9.6f)
            {
                clouds[0].transform.position = new Vector3(clouds[1].transform.position.x + 9.6f, clouds[0].transform.position.y, clouds[0].transform.position.z);
            }
            if (clouds[1].transform.position.x <= -9.6f)
            {
                clouds[1].transform.position = new Vector3(clouds[0].transform.position.x + 9.6f, clouds[1].transform.position.y, clouds[1].transform.position.z);
            }
        }
        if (tutorial)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // The tutorial check stops a second touch beginning in the same frame from
                // repeating the hide.
                if (tutorial && Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    tutorial = false;
                    GameObject.Find("Tutorial").SetActive(false);
                }
            }

            if (tutorial && (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)))
            {
                tutorial = false;
                GameObject.Find("Tutorial").SetActive(false);
            }
        }

        // transition is the alpha of the black overlay in OnGUI. It starts at 1 and drops 1.5 a
        // second, so it reaches 0 after about 0.67 s.
        transition -= 1.5f * Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel(0);
	}

    public void Lose()
    {
        gameOver = true;
        // Records the moment of loss, which OnGUI uses for a 0.04 s white flash.
        timer = Time.timeSinceLevelLoad;
        if(points > highscore)
        {
            newhs = true;
            highscore = points;
            PlayerPrefs.SetInt("Score", highscore);

            PlayerPrefs.Save();
        }

        pts.text = points.ToString();
        maxpts.text = highscore.ToString();
    }

    public Sprite[] enviroSprites;
    public GameObject enviro;
    int lastEnviro;


    public void RandomEnviro()
    {
        int random = -1;

        do
        {
            // Redraws until the index differs from the last one, so the same scenery is never
            // picked twice in a row.
            random = Random.Range(0,enviroSprites.Length);
        } while (random == lastEnviro);

        lastEnviro = random;

        // Places the new piece just past the right edge, up to one unit further.
        float x = cameraSetup.GetScreenSizeInUnits().x / 2 + Random.Range(0, 1f);

        GameObject go = Instantiate(enviro) as GameObject;

        go.GetComponent<SpriteRenderer>().sprite = enviroSprites[random];
        go.transform.position = new Vector3(x, -3.61f, 2f);
    }

    // One texture, made on the first call and recoloured after, so OnGUI allocates none.
    Texture2D texture;
    void DrawQuad(Rect position, Color color) {
		if (texture == null)
			texture = new Texture2D(1, 1);
		texture.SetPixel(0,0,color);
		texture.Apply();
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}

    void OnGUI()
    {
        if (gameOver)
        {
            if (Time.timeSinceLevelLoad < timer + 0.04f)
            {
                DrawQuad(new Rect(0, 0, Screen.width, Screen.height), Color.white);
            }
        }
        // Drawn after the flash on every GUI event, so the fading black lies on top of it.
        DrawQuad(new Rect(0, 0, Screen.width, Screen.height), new Color(0, 0, 0, transition));
    }
}
