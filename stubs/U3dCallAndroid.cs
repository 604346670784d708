// Stand-in for the Android side of the game (ads, "more games", the exit dialog, Tapjoy, the pay
// reset and the package check). Ads and billing are not rebuilt: each call only says on standard
// output what it was asked. The package check answers "not valid" unless a test sets the answer.
using System;

public class U3dCallAndroid {
	public static bool bOK;

	// Only a test may set this (the tests assembly sees it through InternalsVisibleTo).
	internal static bool validPackageForTest;

	public static bool isValidPackage() {
		Say("isValidPackage -> " + (validPackageForTest ? "valid" : "not valid"));
		return validPackageForTest;
	}

	public static void ShowAdmob() {
		Say("ShowAdmob");
	}

	public static void showChartboostAds() {
		Say("showChartboostAds");
	}

	public static void ShowMoreGame() {
		Say("ShowMoreGame");
	}

	public static void OpenExitDialog() {
		Say("OpenExitDialog");
	}

	public static void showAllAds() {
		Say("showAllAds");
	}

	public static void showTapjoy() {
		Say("showTapjoy");
	}

	public static void resetCoinsTmp() {
		Say("resetCoinsTmp");
	}

	static void Say(string what) {
		Console.WriteLine("[android] " + what);
	}
}
