/*
 * Holds the Text references for one game's profile panel: heading, column labels, and two point
 * values, each with age-group and overall ranks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileGameData : MonoBehaviour {
	public Text gameHeading;
	[Space]
	public Text tPointslabel;
	public Text tAgegroupranklabel;
	public Text tOverallranklabel;
	public Text tAccuracyOrAvgTimeLabel;
	[Space]
	public Text points;
	public Text agegrouprank;
	public Text overallrank;
	public Text points2;
	public Text points2agegrouprank;
	public Text points2overallrank;
}
