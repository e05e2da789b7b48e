using UnityEngine;

/// <summary>
/// One opponent slot of the tournament ladder popup. Texts and pieces come from TournamentPersonHolder;
/// this adds the opponent's figure and the slot states (final, selected, locked, defeated).
/// </summary>
[System.Serializable]
public class TournamentPerson : TournamentPersonHolder
{
	// The opponent's figure on the slot, and the slot's states
	public GameObject person;
	public bool isFinal;
	public bool isSelected;
	public bool isLocked;
	public bool isDefeated;

	// The slot's pieces, under its person spawn point in the popup
	public TournamentPerson(Transform slot)
	{
		spawn = (UIButton)slot.GetComponent(typeof(UIButton));
		bkg = (UIButton)slot.Find("TPD_Bkg").GetComponent(typeof(UIButton));
		gradient = (UIButton)slot.Find("TPD_Gradient").GetComponent(typeof(UIButton));
		eventText = (SpriteText)slot.Find("TPD_Event").GetComponent(typeof(SpriteText));
		nameText = (SpriteText)slot.Find("TPD_Name").GetComponent(typeof(SpriteText));
		heatText = (SpriteText)slot.Find("TPD_Heat").GetComponent(typeof(SpriteText));
		statusText = (SpriteText)slot.Find("TPD_Status").GetComponent(typeof(SpriteText));
	}

	// Places a copy of the opponent's figure at the slot's spawn point
	public virtual void SpawnPerson(GameObject person)
	{
		// The figure of the last showing gives way
		if(this.person)
			Object.Destroy(this.person);
		this.person = (GameObject)Object.Instantiate(person);
		this.person.transform.parent = GetSpawn();
		this.person.transform.localPosition = Vector3.zero;
		this.person.transform.localRotation = Quaternion.identity;
	}

	// The championship's slot glows gold behind its opponent
	public virtual void SetFinal(bool isFinal)
	{
		this.isFinal = isFinal;
		if(gradient)
			gradient.SetColor(isFinal ? new Color(1f, 0.8f, 0.2f) : Color.white);
	}

	// The opponent about to be faced stands out in yellow
	public virtual void SetSelected(bool isSelected)
	{
		this.isSelected = isSelected;
		if(bkg)
			bkg.SetColor(isSelected ? Color.yellow : Color.white);
	}

	// An opponent not reached yet: the slot is dark and the figure not shown
	public virtual void SetLocked(bool isLocked)
	{
		this.isLocked = isLocked;
		if(spawn)
			spawn.SetColor(isLocked ? new Color(0f, 0f, 0f) : Color.white);
		if(person)
			person.SetActive(!isLocked);
	}

	// An opponent beaten: the slot is greyed
	public virtual void SetDefeated(bool isDefeated)
	{
		this.isDefeated = isDefeated;
		if(bkg)
			bkg.SetColor(isDefeated ? new Color(0.5f, 0.5f, 0.5f) : Color.white);
	}

	// The defeat animation on the slot just beaten
	public virtual void PlayDefeated()
	{
		SetDefeated(true);
		// The figure plays its own clip (it falls)
		if(person && person.animation)
			person.animation.Play();
	}
}
