/*
 * Holds game-wide store data and a few shared flags. The product id strings name the in-app items.
 * The Cash and Gold amounts are gathered into two arrays whose entries pair by index with the
 * matching price arrays. The other static fields can be changed, and every script that reads them
 * shares the same values.
 */
using UnityEngine;

public static class Constants {


	public const string InAppID_RefillBullets = "fkb.brefill";
	public const string InAppID_AdRemoval = "cce.noads";
	public const string InAppID_Cash1 = "cce0008";
	public const string InAppID_Cash2 = "cce0009";
	public const string InAppID_Cash3 = "cce0010";
	public const string InAppID_Cash4 = "cce0012";
	public const string InAppID_Cash5 = "cce0013";
	public const string InAppID_Cash6 = "cce0014";
	public const string InAppID_SkipLevel = "fkb.skiplvl";
	public const string InAppID_Gold1 = "cce0001";
	public const string InAppID_Gold2 = "cce0002";
	public const string InAppID_Gold3 = "cce0003";
	public const string InAppID_Gold4 = "cce0005";
	public const string InAppID_Gold5 = "cce0006";
	public const string InAppID_Gold6 = "cce0007";

	public const int Cash1 = 3500;
	public const int Cash2 = 8000;
	public const int Cash3 = 25000;
	public const int Cash4 = 80000;
	public const int Cash5 = 250000;
	public const int Cash6 = 750000;

	public const int Gold1 = 35;
	public const int Gold2 = 75;
	public const int Gold3 = 200;
	public const int Gold4 = 850;
	public const int Gold5 = 3000;
	public const int Gold6 = 7500;

	/// <summary>
	/// Index i here pairs with InAppPriceForCash[i], so index 2 gives 25000 cash for 4.99; keep
	/// both arrays the same length and order.
	/// </summary>
	public static readonly int[] InAppItemsForCash = new int[] {Cash1, Cash2, Cash3, Cash4,Cash5,Cash6};
	public static readonly int[] InAppItemsForGold = new int[] {Gold1, Gold2, Gold3, Gold4,Gold5,Gold6};
	public static tk2dUILayout[] layoutsArr = new tk2dUILayout[1];
	public static readonly double[] InAppPriceForCash = new double[] {0.99, 1.99, 4.99,14.99,49.99,99.99};
	public static readonly double[] InAppPriceForGold = new double[] {0.99, 1.99, 4.99,14.99,49.99,99.99};
	/// <summary>
	/// These are plain static fields, not readonly, so any script can change them for the rest of
	/// the run.
	/// </summary>
	public static bool canUserAim = true;
	public static bool isFirstTimeLaunch = false;
}
