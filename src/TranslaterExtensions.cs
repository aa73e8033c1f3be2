/*
 * Extension shorthands that pass a GameObject or text index straight to Translater.TransLate.
 */
using UnityEngine;

public static class TranslaterExtensions {

	public static void TransLate(this GameObject g, int txtindex){

		Translater.TransLate (g, txtindex);
	}

	public static string TransLate(this int txtindex){

		return Translater.TransLate (txtindex);
	}
}
