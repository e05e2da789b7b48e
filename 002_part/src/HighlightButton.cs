using UnityEngine;

/// <summary>
/// Makes a button pulse between its own colour and yellow to draw the player to it. It is added
/// to the button and destroyed once the button has been used, which gives the colour back.
/// </summary>
[System.Serializable]
public class HighlightButton : MonoBehaviour
{
	private UIButton button;
	private Color baseColour;

	public virtual void Start()
	{
		button = (UIButton)GetComponent(typeof(UIButton));
		baseColour = button.Color;
	}

	public virtual void Update()
	{
		button.Color = Color.Lerp(baseColour, Color.yellow, Mathf.PingPong(Time.time * 2f, 1f));
	}

	public virtual void OnDestroy()
	{
		if(button)
			button.Color = baseColour;
	}
}
