/*
 * Cycles the sprites at animationSpeed frames per second and bobs the object 0.1 units around its
 * start height about 0.8 times a second.
 */
using UnityEngine;

public class HeroMenu : MonoBehaviour {

	public Sprite[] sprites;
	public float animationSpeed;
	float starty;
	SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		starty = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		int index = (int)(Time.timeSinceLevelLoad * animationSpeed);
		index = index % sprites.Length;
		spriteRenderer.sprite = sprites[index];
		transform.position = new Vector3(transform.position.x, starty + Mathf.Sin(Time.timeSinceLevelLoad * 5)*.1f,  transform.position.z);
	}
}
