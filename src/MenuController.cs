using UnityEngine;

public class MenuController : MonoBehaviour {

	CameraSetup cameraSetup;

	public GameObject[] objectsAnimation;
	public float animationSpeed;
	/// <summary>
	/// Index of the one object Update keeps shown; it is hidden before the next object is shown.
	/// </summary>
	int curIndex;

    public BoxCollider2D startCollider;
    public BoxCollider2D rateCollider;
    public BoxCollider2D twitter1Collider;
    public BoxCollider2D twitter2Collider;

    AudioSource buttonClick;

    float transition;
    void Awake()
    {
        cameraSetup = Camera.main.GetComponent<CameraSetup>();
        buttonClick = GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start () {
		GameObject.Find("logo").transform.position = new Vector3(0, cameraSetup.GetScreenSizeInUnits().y / 2, 0);
        GameObject.Find("copyright").transform.position = new Vector3(0, -cameraSetup.GetScreenSizeInUnits().y / 2 + 0.1f, -2.4f);
		curIndex = 0;
        transition = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// The index is floor(time * speed) mod count. For example, speed 2 with 3 objects at 2.6 s
		// gives 5 mod 3 = 2.
		int index = (int)(Time.timeSinceLevelLoad * animationSpeed);
		index = index % objectsAnimation.Length;
		if (index != curIndex)
				{
					objectsAnimation[curIndex].SetActive(false);
					curIndex = index;
					objectsAnimation[curIndex].SetActive(true);
				}


        // Touches test start and rate, while clicks test start and the two social buttons.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch curTouch = Input.GetTouch(i);
            if (curTouch.phase == TouchPhase.Began)
            {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(curTouch.position);
                Vector2 v2TouchPos = new Vector2(touchPos.x, touchPos.y);

                if (startCollider.OverlapPoint(v2TouchPos))
                {
                    Application.LoadLevel(1);
                    buttonClick.Play();
                }
                else if (rateCollider.OverlapPoint(v2TouchPos))
                {
                    Application.OpenURL("market://details?id=com.zentevo.flappydoge");
                    buttonClick.Play();
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 cursorPos2 = new Vector2(cursorPos.x, cursorPos.y);

            if (startCollider.OverlapPoint(cursorPos2))
            {
                Application.LoadLevel(1);
                buttonClick.Play();
            }
            else if (twitter1Collider.OverlapPoint(cursorPos2))
            {
                Application.OpenURL("http://www.twitter.com/sample_dev_one");
                buttonClick.Play();
            }else if (twitter2Collider.OverlapPoint(cursorPos2))
            {
                Application.OpenURL("http://www.twitter.com/sample_dev_two");
                buttonClick.Play();
            }
        }

        // Alpha of the black overlay drawn in OnGUI, reaching 0 after about 0.67 s.
        transition -= 1.5f * Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
	}

    // One texture, made on the first call and recoloured after, so OnGUI allocates none.
    Texture2D texture;
    void DrawQuad(Rect position, Color color)
    {
        if (texture == null)
            texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        texture.Apply();
        GUI.skin.box.normal.background = texture;
        GUI.Box(position, GUIContent.none);
    }
    void OnGUI()
    {
        DrawQuad(new Rect(0, 0, Screen.width, Screen.height), new Color(0, 0, 0, transition));
    }
}
