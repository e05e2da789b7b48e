using UnityEngine;

/// <summary>
/// One opponent slot of the tournament ladder popup. Texts and pieces come from TournamentPersonHolder;
/// this adds the opponent's figure and the slot states (final, selected, locked, defeated).
/// </summary>
[System.Serializable]
public class TournamentPerson : TournamentPersonHolder
{
	// Places a copy of the opponent's figure at the slot's spawn point
	public virtual void SpawnPerson(GameObject person)
	{
		throw new System.NotImplementedException("menu");
	}

	public virtual void SetFinal(bool isFinal)
	{
		throw new System.NotImplementedException("menu");
	}

	public virtual void SetSelected(bool isSelected)
	{
		throw new System.NotImplementedException("menu");
	}

	public virtual void SetLocked(bool isLocked)
	{
		throw new System.NotImplementedException("menu");
	}

	public virtual void SetDefeated(bool isDefeated)
	{
		throw new System.NotImplementedException("menu");
	}

	// The defeat animation on the slot just beaten
	public virtual void PlayDefeated()
	{
		throw new System.NotImplementedException("menu");
	}
}
