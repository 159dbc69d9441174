/*
 * Scrolls a scenery object left at three times gameSpeed while play runs. It asks GameEngine for
 * the next scenery piece once it passes the left screen edge, and destroys itself 4.3 units beyond
 * that edge.
 */
using UnityEngine;

public class EnviroControll : MonoBehaviour
{

    GameEngine gameEngine;
    CameraSetup cameraSetup;
    // Use this for initialization
    void Start()
    {
        gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        cameraSetup = Camera.main.GetComponent<CameraSetup>();
        randomed = false;
    }

    bool randomed = false;
    // Update is called once per frame
    void Update()
    {
        if (!gameEngine.gameOver && !gameEngine.tutorial)
        {
            transform.position -= new Vector3(gameEngine.gameSpeed * Time.deltaTime * 3, 0, 0);

            // The edge test stays true on every later frame, so randomed limits this to one spawn
            // per object.
            if (transform.position.x < -cameraSetup.GetScreenSizeInUnits().x / 2 && !randomed)
            {
                gameEngine.RandomEnviro();
                randomed = true;
            }
            if (transform.position.x < -cameraSetup.GetScreenSizeInUnits().x / 2 - 4.3f)
                Destroy(gameObject);
        }

    }
}
