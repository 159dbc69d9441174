/*
 * Each time the score reaches a target, shows a random message sprite for one second, then sets
 * the next target 4 or 5 points higher. The renderer is off between messages. Awake measures a
 * fixed vertical offset from the Hero object, and Update keeps it so the sprite follows the hero's
 * height.
 */
using UnityEngine;

public class TextControl : MonoBehaviour {

    public Sprite[] sprites;
    int lastSprite;

    GameEngine gameEngine;
    int nextText;
    SpriteRenderer spriteRenderer;
    float timer;
    GameObject hero;
    float ydifference;
    void Awake()
    {
        gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;

        hero = GameObject.Find("Hero");
        ydifference = hero.transform.position.y - transform.position.y;
    }
	// Use this for initialization
	void Start () {
        // The integer Random.Range excludes its maximum, so the first target is 1.
        nextText = Random.Range(1, 2);
        timer = -1;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameEngine.points == nextText)
        {
            // Adds 4 or 5 points, so a message at 1 sets the next target to 5 or 6.
            nextText = gameEngine.points + Random.Range(4, 6);
            timer = Time.timeSinceLevelLoad + 1;
            lastSprite = Random.Range(0, sprites.Length);
            spriteRenderer.sprite = sprites[lastSprite];
            spriteRenderer.enabled = true;
        }
        // A timer of -1 means no message is showing.
        if(timer>-1 && Time.timeSinceLevelLoad > timer)
        {
            timer = -1;
            spriteRenderer.enabled = false;
        }
        transform.position = new Vector3(transform.position.x, hero.transform.position.y - ydifference, transform.position.z);
	}
}
