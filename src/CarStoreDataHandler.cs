/// <summary>
/// Holds read-only parallel tables of store text, unlock levels, prices and sprite names, looked up
/// by the same car index that CarStoreObjectHandler.updateCarInfoData receives from
/// CarStoreHandler's carIndex (0 to 4). A car's unlock level is compared with the player's current
/// level to show either the level or the price, and the price also picks the in-app gem pack
/// offered when gold is short.
/// </summary>
public static class CarStoreDataHandler
{
	
	public static readonly string[] CarsName = new []{"Simple \n   Car","Magnet \n   Car","Missile \n   Car","Laser \n    Car","Blast \n   Car",
		"Sports \n    Car II","Magnet \n    Car II","Missile \n   Car II"};
	
	public static readonly int[] CarsUnlockLevel = new []{0, 10, 20, 30,40, 50,60,70};
	public static readonly int[] CarsPriceAfterUnlock = new []{0, 100, 200, 300,400,500,600,700};
	
	public static readonly string[] CarsDescription = new []{"  Light-Armored \nVehicle equipped\n with a magnet \n  turret  ",
		" Light-Armored \nVehicle equipped\n with a magnet \n  turret  ",
		" Medium-Armored \nVehicle equipped\n with missile \n  launcher  ",
		" Light-Armored\n Vehicle equipped\n   with a laser \n turret",
		" Neavy-armored \n Vehicle equipped\n   with a mega\n   cannon ",
		"hey select this \n    car5 to kill\n     you enemies",
		"hey select this \n    car6 to kill\n     you enemies",
		"hey select this \n    car7 to kill\n     you enemies",
		"hey select this \n    car8 to kill\n     you enemies"};
	
	public static readonly string[] carsSpriteInfo = new[]{"red-car","orange","green","purple","white",
		"purple","white"};
	
	public static readonly string[] carsDisplaySpriteInfo = new[]{"red-display","orange-dispaly","green-display","purple-display","white-display",
		"purple-display","white-display"};
	
}
