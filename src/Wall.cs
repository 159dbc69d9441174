/*
 * Moves one wall piece left at 2.6 times gameSpeed while play runs. The upper pieces sit above
 * half the screen height, so only the lower piece of each pair passes the two y tests. The lower
 * piece spawns the next pair when it is culled. It also scores once as it passes the hero, playing
 * a sound and updating both score texts.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

    GameEngine gameEngine;
    CameraSetup cameraSetup;
    GameObject hero;
    bool sound;
	// Use this for initialization
	void Start () {
        gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        cameraSetup = Camera.main.GetComponent<CameraSetup>();
        hero = GameObject.Find("Hero");
        sound = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!gameEngine.gameOver && !gameEngine.tutorial)
        {
            transform.position -= new Vector3(gameEngine.gameSpeed * Time.deltaTime * 2.6f, 0, 0);

            // Culls the piece 1.94 + 0.3 = 2.24 units beyond the left edge.
            if (transform.position.x < -cameraSetup.GetScreenSizeInUnits().x / 2 - (1.94+.3))
            {
                // Destroy takes effect after this frame's updates, so the rest of Update still
                // runs and can spawn the next pair.
                Destroy(gameObject);

                if (transform.position.y < cameraSetup.GetScreenSizeInUnits().y / 2)
                {
                    float x = cameraSetup.GetScreenSizeInUnits().x / 2 + Random.Range(3f, 3.5f);
                    if (gameEngine.firstnewwall)
                    {
                        // Only the first column made by a wall gets 0.4 more, and GameEngine's
                        // flag turns that off for the rest.
                        x += 0.4f;
                        gameEngine.firstnewwall = false;
                    }
                    // New top pieces range from 0.55 to 0.925 of the screen height above centre,
                    // wider than the starting range. The bottom piece is again 8.9 to 9.15 units
                    // below.
                    float y = Random.Range(1.1f * cameraSetup.GetScreenSizeInUnits().y / 2, 1.85f * cameraSetup.GetScreenSizeInUnits().y / 2);


                    float y2 = y - 6.83f - (Random.Range(1.95f, 2.2f)) - .12f; 


                    GameObject go = Instantiate(gameEngine.wall) as GameObject;
                    go.transform.position = new Vector3(x, y, 4);
                    go = Instantiate(gameEngine.wall) as GameObject;
                    go.transform.position = new Vector3(x, y2, 4);
                }

            }
            // Scores when the piece is 1.95 units left of the hero, and the sound flag limits this
            // to once per piece.
            if (transform.position.x < hero.transform.position.x - 1.95f)
            {
                if (transform.position.y < cameraSetup.GetScreenSizeInUnits().y / 2 && !sound)
                {
                    GetComponent<AudioSource>().Play();
                    sound = true;
                    gameEngine.points += 1;
                    GameObject.Find("points").GetComponent<TextMesh>().text = gameEngine.points.ToString();
                    GameObject.Find("points2").GetComponent<TextMesh>().text = gameEngine.points.ToString();
                }
            }

        }
	}
}
