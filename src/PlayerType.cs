/// <summary>
/// The kinds of vehicle the player can drive. Saved as an int under "vehicleType".
/// </summary>
public enum PlayerType {
	Car,
	Truck,
	Robot,
	Plane
}
