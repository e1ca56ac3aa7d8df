/*
 * Static tables for the upgrade shop, car paints and pickup power-ups, indexed by an upgrade level
 * or an item number. All fields are readonly except upgradelevels. Tables that belong together are
 * parallel, so entry i in one matches entry i in its partners. The pickup handlers read the
 * duration tables by the saved power-up upgrade level, so any stored level must stay below that
 * table's length.
 */
using UnityEngine;

public static class CarUpgradesConstants  {
	/// <summary>
	/// Set to 9; each per-car upgrade price table has 10 entries, so 9 is the highest index those
	/// tables hold.
	/// </summary>
	public static int upgradelevels=9;
	/// <summary>
	/// The four upgrade categories are index 0 main weapons, 1 armor, 2 side weapons and 3 turrets,
	/// matched by index in upgradeDescription and upgrdaeSprites. The embedded \n breaks and
	/// leading spaces lay out the multi-line labels.
	/// </summary>
	public static readonly string[] upgradeNames= {"  Main \n  Weapons", "  ARMOR ", "  Side \n Weapons","  TURRETS"};
	public static readonly string[] upgradeDescription={"Forward Firing \n Cannons that are \n upgradeable for \n more damage ","Spikes and \n Plates to reduce \n incoming \n damage ","Twin cannons \n  designed to \n destroy adjacent \n enemies","Automated \n Weapon mounted\n on 360-degree \n swivel"};
	public static readonly string[] upgrdaeSprites={"fire-top","Armor","guns-without-laser","laser-guns"};

	//cars main weapon Prices
	public static readonly int[] SimpleCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	/// <summary>
	/// Every car has one ten-entry price table per category, rising by 100 from 100 to 1000, so the
	/// price at index 3 is 400. The tables are separate arrays, so changing one car's prices leaves
	/// the others as they are.
	/// </summary>
	public static readonly int[] MagnetCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MissileCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] LaserCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] BlastCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] SportsCarMainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };

	/// <summary>
	/// The Car2 variants keep their own tables with the same ten prices.
	/// </summary>
	public static readonly int[] MagnetCar2MainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000};
	public static readonly int[] MissileCar2MainWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };

	//cars Armor level 
	public static readonly int[] SimpleCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MagnetCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MissileCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] LaserCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] BlastCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] SportsCarArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };

	public static readonly int[] MagnetCar2ArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000};
	public static readonly int[] MissileCar2ArmorPrice={100,200,300,400,500,600 ,700 ,800,900,1000};

	//cars Side Weapons level
	public static readonly int[] SimpleCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	/// <summary>
	/// The side weapon, special cannon and paint shop tables follow the same ten-step layout, so an
	/// index of 10 or more throws IndexOutOfRangeException.
	/// </summary>
	public static readonly int[] MagnetCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MissileCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] LaserCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] BlastCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] SportsCarSideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };

	public static readonly int[] MagnetCar2SideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000};
	public static readonly int[] MissileCar2SideWeaponsPrice={100,200,300,400,500,600 ,700 ,800,900,1000};

	// Cars Special Cannon
	public static readonly int[] SimpleCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MagnetCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MissileCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] LaserCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] BlastCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] SportsCarSpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };

	public static readonly int[] MagnetCar2SpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000};
	public static readonly int[] MissileCar2SpecialCannonPrice={100,200,300,400,500,600 ,700 ,800,900,1000};

	//cars paint shop color
	public static readonly int[] SimpleCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MagnetCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] MissileCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] LaserCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] BlastCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	public static readonly int[] SportsCarPaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000 };
	
	public static readonly int[] MagnetCar2PaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000};
	public static readonly int[] MissileCar2PaintShopPrice={100,200,300,400,500,600 ,700 ,800,900,1000};

	//start red car prices and paints
	public static readonly string[] redCarPrefabs={"RedCar1","RedCar2","RedCar3","RedCar4","RedCar5","RedCar6"};
	/// <summary>
	/// Parallel to redCarPrefabs: price i belongs to prefab name i, so both arrays must keep six
	/// entries in the same order. Every colour group below uses the same pairing, with each paint
	/// costing 5.
	/// </summary>
	public static readonly int[] redCarsPaintPrice={5,5,5,5,5,5};

	//start green cars prices and paints
	public static readonly string[] GreenCarPrefabs={"GreenCar1","GreenCar2","GreenCar3","GreenCar4","GreenCar5","GreenCar6"};
	public static readonly int[] GreenCarsPaintPrice={5,5,5,5,5,5};

	//start Purple car prices and paints
	public static readonly string[] PurpleCarPrefabs={"PurpleCar1","PurpleCar2","PurpleCar3","PurpleCar4","PurpleCar5","PurpleCar6"};
	public static readonly int[] PurpleCarsPaintPrice={5,5,5,5,5,5};

	//start white car Prices and paints
	public static readonly string[] WhiteCarPrefabs={"WhiteCar1","WhiteCar2","WhiteCar3","WhiteCar4","WhiteCar5","WhiteCar6"};
	public static readonly int[] WhiteCarsPaintPrice={5,5,5,5,5,5};

	//start orange car prices and paiunt Prices
	public static readonly string[] OrangeCarPrefabs={"OrangeCar1","OrangeCar2","OrangeCar3","OrangeCar4","OrangeCar5","OrangeCar6"};
	public static readonly int[] OrangeCarsPaintPrice={5,5,5,5,5,5};




	/// <summary>
	/// Armor values rise by 10 from 10 to 110 across 11 entries, one more than the price tables, so
	/// index 10 is valid here only.
	/// </summary>
	public static readonly int[] armorValue={10,20,30,40,50,60,70,80,90,100,110};

	/// <summary>
	/// Ten attack values following 4 + 2 × index, so index 5 gives 14.
	/// </summary>
	public static readonly int[] fireAttackValue={4,6,8,10,12,14,16,18,20,22 };

	/// <summary>
	/// Both rate tables have ten entries that fall by 0.01 per index: side weapons run from 0.14 to
	/// 0.05 and turrets from 0.2 to 0.11.
	/// </summary>
	public static readonly float[] sideWeaponRateOfFire={0.14f,0.13f,0.12f,0.11f,0.10f,0.09f,0.08f,0.07f,0.06f,0.05f};
	public static readonly float[] turretsRateOfFire={0.2f,0.19f,0.18f,0.17f,0.16f,0.15f,0.14f,0.13f,0.12f,0.11f}; 

	/// <summary>
	/// Ten fully opaque colours with alpha 255. Leading zeros such as 047 are plain decimal,
	/// because C# has no octal literals, so 047 is 47.
	/// </summary>
	public static readonly Color32[] fireColorValue={

					new Color32(255,255,255,255),  // car First color (White)
					new Color32(156,047,047,255),  // car 2nd color  (red )
					new Color32(034,171,069,255),  // car 4th color  (Green )
					new Color32(255,000,000,255),  // car 5th  color  (red ) 
					new Color32(037,255,255,255),  // car 6th color  (cyan)
					new Color32(255,188,188,255),  // car 7th  color  (pink )
					new Color32(255,120,120,255),  // car 8th  color  (orange )
					new Color32(065,065,099,255),  // car 9th  color  (purple ) 
 					new Color32(037,255,255,255) , // car 10th color  (cyan)
					new Color32(065,065,099,255)}; // car 11th  color  (purple ) 

	//powerup upgrades 
	public static readonly int[] PickUpDoubleCoinsPrice={500,1000,1500,2000,2500,3000 ,3500 ,4000,4500 };
	/// <summary>
	/// The power-up price tables have nine entries, 500 to 4500 in steps of 500, one fewer than the
	/// duration tables.
	/// </summary>
	public static readonly int[] PickUpDoubleScorePrice={500,1000,1500,2000,2500,3000 ,3500 ,4000,4500 };
	public static readonly int[] PickUpDoubleFireePrice={500,1000,1500,2000,2500,3000 ,3500 ,4000,4500 };
	public static readonly int[] PickUpRepairHealthPrice={500,1000,1500,2000,2500,3000 ,3500 ,4000,4500 };

	///// Pick Ups times
	public static readonly float[] PickUpDoubleScoreTime={2.2f,3.2f,4.3f,5.2f,6.2f,7.2f ,8.2f ,9.2f,9.6f ,10f };
	/// <summary>
	/// DoubleFireHandler reads this table, and DoubleScoreHandler reads its twin above, at the
	/// saved upgrade level: level 0 gives 2.2 seconds, level 2 gives 4.3 and level 9 gives 10.
	/// </summary>
	public static readonly float[] PickUpDoubleFireeTime={2.2f,3.2f,4.3f,5.2f,6.2f,7.2f ,8.2f ,9.2f,9.6f ,10f };
	/// <summary>
	/// Ten repair amounts from 20 to 110 in steps of 10.
	/// </summary>
	public static readonly int[] PickUpRepairHealth={20,30,40,50,60,70 ,80 ,90,100 ,110 };
	/// <summary>
	/// Nine entries, indexes 0 to 8. The value after 5 jumps straight to 7, so index 5 yields 7.
	/// </summary>
	public static readonly int[] PickUpDoubleCoins={1,2,3,4,5,7 ,8 ,9,10 };

}
