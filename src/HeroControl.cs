/*
 * Moves the player up and down. Each tap, click, Space or Up arrow sets the upward speed to
 * maxspeed, gravity lowers it each frame, and the sprite tilts with the speed. Nothing moves
 * during the tutorial. On a Terrain trigger it calls GameEngine.Lose once and gets a small upward
 * push. It then falls under looser limits until the next step would come within 0.2 of Land. The
 * top screen edge limits movement whether the player is alive or dead.
 */
using UnityEngine;

public class HeroControl : MonoBehaviour
{

    float speed;
    GameObject land;
    GameEngine gameEngine;
    CameraSetup cameraSetup;

    float maxspeed = 8f;
    float accel = 0.39f;

    public AudioSource audioTap;
    public AudioSource audioDeath;

    SpriteRenderer spriteRenderer;

    public Sprite[] sprites;
    public float animationSpeed = 0.3f;


    // Use this for initialization
    void Awake()
    {
        land = GameObject.Find("Land");
        spriteRenderer = GetComponent<SpriteRenderer>();
        cameraSetup = Camera.main.GetComponent<CameraSetup>();
        gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();

    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if (!gameEngine.tutorial)
        {
            if (!gameEngine.gameOver)
            {

                for (int i = 0; i < Input.touchCount; i++) //iOS/Android input
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        speed = maxspeed;
                        audioTap.Play();
                    }
                }

                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
                {
                    speed = maxspeed;
                    audioTap.Play();
                }

                // Frame index is time times animationSpeed, wrapped by the sprite count; at 0.3
                // each sprite shows for about 3.3 s. The animation runs only while alive.
                int index = (int)(Time.timeSinceLevelLoad * animationSpeed);
                index = index % sprites.Length;
                spriteRenderer.sprite = sprites[index];
            }

            // Gravity is 0.39 a frame at 60 fps, scaled by deltaTime so that it is the same at any
            // frame rate, and keeps acting after death.
            speed -= accel * 60 * Time.deltaTime;

            if (!gameEngine.gameOver)
            {
                // While alive, speed stays within ±8. The tilt reaches 15 degrees when climbing
                // and -60 when falling; for example, speed -4 gives -30.
                speed = Mathf.Clamp(speed, -maxspeed, maxspeed);

                if (speed > 0)
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, speed / maxspeed * 15));
                }
                else {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, speed / maxspeed * 60));
                } 
            }else
            {
                // After death the limit is ±16 and the falling tilt reaches -90, so a fast fall
                // turns the sprite straight down.
                speed = Mathf.Clamp(speed, -2*maxspeed, 2*maxspeed);

                if (speed > 0)
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, speed / (2*maxspeed) * 15));
                }
                else
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, speed / (2*maxspeed) * 90));
                }
            }

            // If the next step would reach the top edge (half the screen height in units), the
            // whole move for this frame is dropped, not shortened.
            if (transform.position.y + speed * Time.deltaTime < cameraSetup.GetScreenSizeInUnits().y / 2)
            {
                // After death, movement stops once the next step would be within 0.2 of Land's y.
                if (!gameEngine.gameOver || (gameEngine.gameOver && transform.position.y + speed * Time.deltaTime > land.transform.position.y + 0.2f))
                    transform.position += new Vector3(0, speed * Time.deltaTime, 0);
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Terrain")
        {
            if (!gameEngine.gameOver)
            {
                // Gives an upward push of 8 / 1.47, about 5.44. The gameOver check means only the
                // first terrain hit counts.
                speed = maxspeed / 1.47f;
                gameEngine.Lose();
                audioDeath.Play();
            }
        }
    }

}
