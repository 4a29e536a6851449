/*
 * The faction the player sides with and its branch, kept in PlayerPrefs so they last across the
 * game scene's reloads and a restart.
 */
using UnityEngine;

public class NovelSubject {

	public const string ABACUS = "abacus";
	public const string ABACUS_NEGATIVE = "abacus negative";
	public const string ABACUS_ALBIOM = "abacus albiom";
	public const string ABACUS_ENGLAND = "abacus england";
	public const string ABACUS_ESCAPE = "abacus escape";
	public const string MAGISTRAT = "magistrat";
	public const string MAGISTRAT_PEACE = "magistrat peace";
	public const string MAGISTRAT_ALLIANCE = "magistrat alliance";
	public const string MAGISTRAT_PEACE_AGREEMENT = "magistrat peace agreement";
	public const string MAGISTRAT_PEACE_DISAGREEMENT = "magistrat peace disagreement";

	public static readonly NovelSubject instance = new NovelSubject();

	public string GetFraction () {
		return PlayerPrefs.GetString("Fraction");
	}

	public void SetFraction (string fraction) {
		PlayerPrefs.SetString("Fraction", fraction);
	}

	public string GetFractionTrunk () {
		return PlayerPrefs.GetString("FractionTrunk");
	}

	public void SetFractionTrunk (string trunk) {
		PlayerPrefs.SetString("FractionTrunk", trunk);
	}
}
