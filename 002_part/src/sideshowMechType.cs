/*
 * Names twenty-four sideshow mechanism types, numbered 0 to 23; Unity stores enum fields by these
 * integers.
 */
using UnityEngine;

[System.Serializable]

public enum sideshowMechType {
	spinner_concentric = 0,
	spinner_asymmetrical = 1,
	spinner_multi = 2,
	spinner_combo = 3,
	mixer = 4,
	mixer_nested = 5,
	mixer_nested_fruit = 6,
	mixer_carousel = 7,
	drifter = 8,
	grinder = 9,
	twirler = 10,
	twirler_rubiks = 11,
	twirler_slider = 12,
	twirler_multi = 13,
	twirler_rings = 14,
	grid_large = 15,
	grid_small = 16,
	grid_spinner = 17,
	teeter = 18,
	swirler = 19,
	rubiks = 20,
	/// <summary>
	/// cylinderA to cylinderC are the last three values, 21 to 23.
	/// </summary>
	cylinderA = 21,
	cylinderB = 22,
	cylinderC = 23
}
