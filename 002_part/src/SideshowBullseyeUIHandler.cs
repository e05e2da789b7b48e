/*
 * Floats a sprite text up from the position Init captures and fades it, destroying the object
 * after half a unit of rise; it stays still until Init runs.
 */
using UnityEngine;

[System.Serializable]
public class SideshowBullseyeUIHandler : MonoBehaviour
{
	public float speed;
	private float distance;
	private Vector3 startPos;
	private SpriteText sprText;
	private Color textColor;
	public bool isReady;

	public SideshowBullseyeUIHandler()
	{
		this.speed = 0.5f;
		this.startPos = Vector3.zero;
	}

	public virtual void Awake()
	{
		sprText = (SpriteText)gameObject.GetComponent(typeof(SpriteText));
		distance = 0;
	}
	
	public virtual void Start()
	{
		textColor = sprText.color;
	}
	
	public virtual void Init()
	{
		startPos = transform.position;
		isReady = true;
	}
	
	public virtual void Update()
	{
		if(isReady) {
			distance += speed * Time.deltaTime;
			transform.position = startPos + distance * Vector3.up;
			// Alpha holds at 1 until distance 0.32, then drops to 0.55 by 0.5.
			sprText.Color = textColor * new Color(1, 1, 1, Mathf.Clamp01(1.8f - distance * 2.5f));
			if(distance >= 0.5f) {
				Destroy(gameObject);
			}
		}
	}
}
