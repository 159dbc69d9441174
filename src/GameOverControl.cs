/*
 * Runs the game-over panel once GameEngine.gameOver is set. On the first such frame it picks a
 * medal from the score. After 0.6 s it shows the black object, plays a sound, drops this panel to
 * about y 1.34 and lifts it slightly. Once the panel settles, the end sprite appears after 1 s
 * and, on a new best, the badge after 1.5 s; the retry and ad buttons are enabled. Then a touch or
 * click on retry, Space or Up arrow reloads scene 1, and a click on ad loads scene 0.
 */
using UnityEngine;

public class GameOverControl : MonoBehaviour {

	GameEngine gameEngine;
	SpriteRenderer spriteRenderer;
	public Sprite begin;
	public Sprite end;
	public GameObject black;
    public GameObject retry;
    public GameObject ad;
    public AudioSource buttonClick;

    BoxCollider2D retryBox;
    BoxCollider2D adBox;

	/// <summary>
	/// done turns true once the panel has settled, and down is true while the panel is still
	/// falling.
	/// </summary>
	bool done = false;
    public GameObject newhighscore;

    public Sprite[] medals;
    public GameObject medal;
    public float speed = 20f;
    /// <summary>
    /// Both start at -1 to mean "not yet set": timer until the panel settles, loseTime until the
    /// first game-over frame.
    /// </summary>
    float timer = -1;
    float loseTime = -1;
    bool down = true;

	// Use this for initialization
	void Start () {
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = begin;

        retryBox = retry.GetComponent<BoxCollider2D>();
        adBox = ad.GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameEngine.gameOver)
		{
			// A loseTime of -1 marks the first game-over frame, so the medal is chosen once.
			// Thresholds are 50, 30, 15 and 5 for medals[4] down to medals[1], so 20 points gives
			// medals[2]. The array needs five sprites.
			if (loseTime == -1)
			{
                loseTime = Time.timeSinceLevelLoad;

                if (gameEngine.points >= 50)
                    medal.GetComponent<SpriteRenderer>().sprite = medals[4];
                else if (gameEngine.points >= 30)
                    medal.GetComponent<SpriteRenderer>().sprite = medals[3];
                else if (gameEngine.points >= 15)
                    medal.GetComponent<SpriteRenderer>().sprite = medals[2];
                else if (gameEngine.points >= 5)
                    medal.GetComponent<SpriteRenderer>().sprite = medals[1];
                else
                    medal.GetComponent<SpriteRenderer>().sprite = medals[0];
            }

            // Everything below waits 0.6 s after the first game-over frame.
            if (Time.timeSinceLevelLoad > loseTime + 0.6f)
            {

                // Testing active makes the sound play only on the frame the black object is first
                // shown.
                if (!black.active)
                {
                    black.SetActive(true);
                    GetComponent<AudioSource>().Play();
                }

                if (!done && down)
                {
                    // Falls at speed units a second and switches to rising once the next step
                    // would reach 1.34.
                    if (transform.position.y + speed * Time.deltaTime > 1.34f)
                        transform.position -= new Vector3(0, speed*Time.deltaTime, 0);
                    else
                        down = false;
                }
                if (!done && !down)
                {
                    // Rises at a third of the speed until it is past about 1.35. The early return
                    // keeps the buttons hidden during the rise.
                    if (transform.position.y - speed / 3 * Time.deltaTime < 1.35f)
                    {
                        transform.position += new Vector3(0, speed / 3 * Time.deltaTime, 0);
                        return;
                    }
                }
                // Reached once the rise has finished. done then stays true, so later frames skip
                // the slide.
                if (!down)
                {
                    done = true;
                    // The settle time; the 1 s sprite change and the 1.5 s badge are measured from
                    // it.
                    if (timer == -1)
                    {
                        timer = Time.timeSinceLevelLoad;
                    }
                    if (Time.timeSinceLevelLoad > timer + 1)
                    {
                        spriteRenderer.sprite = end;
                    }
                    if (gameEngine.newhs && Time.timeSinceLevelLoad > timer + 1.5f)
                    {
                        newhighscore.SetActive(true);
                    }
                    retry.SetActive(true);
                    ad.SetActive(true);

                    // Touches test only the retry box; the ad box answers only mouse clicks.
                    for (int i = 0; i < Input.touchCount; i++) //iOS/Android input
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                            Vector2 v2TouchPos = new Vector2(touchPos.x, touchPos.y);

                            if (retryBox.OverlapPoint(v2TouchPos))
                            {
                                Application.LoadLevel(1);
                                buttonClick.Play();
                                
                            }

                        }
                    }
                    // Keys retry without any position test.
                    if ((Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)))
                    {
                        Application.LoadLevel(1);
                        buttonClick.Play();
                    }


                    if (Input.GetMouseButtonDown(0))
                    {
                        Vector3 cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        Vector2 cursorPos2 = new Vector2(cursorPos.x, cursorPos.y);

                        if (retryBox.OverlapPoint(cursorPos2))
                        {
                            Application.LoadLevel(1);
                            buttonClick.Play();
                        }else if (adBox.OverlapPoint(cursorPos2))
                        {
                            Application.LoadLevel(0);
                            buttonClick.Play();
                        }
                    }
                }
            }
		}
	}
}
