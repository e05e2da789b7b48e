/*
 * Holds one event result as four integers (score, percentage, weapon id and prize money) and takes
 * part in .NET ISerializable serialization. A formatter writes the fields through GetObjectData
 * and rebuilds them through the constructor that takes SerializationInfo and StreamingContext.
 */
using Parse;
using System;
using UnityEngine;
using System.Runtime.Serialization;


[Serializable]
public class EventHighScore : ISerializable {

	public int	highScore;
	public int	scorePercent;
	public int	weaponId;
	public int prizeMoneyReceived;

	public EventHighScore ( int data_highScore, int data_scorePercent, int data_weaponId, int data_prizeMoneyReceived )
	{
		this.highScore	= data_highScore;
		this.scorePercent	= data_scorePercent;
		this.weaponId	= data_weaponId;
		this.prizeMoneyReceived = data_prizeMoneyReceived;
	}

	// Default constructor.
	public EventHighScore() {
	}
	
	// Deserialization constructor.
	public EventHighScore ( SerializationInfo info, StreamingContext context ) {
		// Reset the property value using the GetValue method.
		highScore	= ( int )info.GetValue ( "highScore", typeof ( int ) );
		// The names read here must match those written in GetObjectData. A missing name makes
		// GetValue throw, so data saved before a field existed can't be read back.
		scorePercent	= ( int )info.GetValue ( "scorePercent", typeof ( int ) );
		weaponId		= ( int )info.GetValue ( "weaponId", typeof ( int ) );
		prizeMoneyReceived = ( int )info.GetValue ( "prizeMoneyReceived", typeof ( int ) );
	}
	
	// Serialization function.
	public void GetObjectData ( SerializationInfo info, StreamingContext context ) {
		// Use the AddValue method to specify serialized values.
		info.AddValue ( "highScore", highScore, typeof ( int ) );
		info.AddValue ( "scorePercent", scorePercent, typeof ( int ) );
		info.AddValue ( "weaponId", weaponId, typeof ( int ) );
		info.AddValue ( "prizeMoneyReceived", prizeMoneyReceived, typeof ( int ) );
	}
}
