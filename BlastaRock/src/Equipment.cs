/*
 * Declares the equipment options for the red, yellow, green and blue slots; each enum's first
 * value, None, is zero and so is the default.
 */
namespace BlastaRock
{
	public enum RedEquipment
	{
		None,
		PulseLaser1,
		BeamLaser1,
		PulseLaser2,
		BeamLaser2,
	}

	public enum YellowEquipment
	{
		None,
		TimedMine,
		ProxMine,
		HomingMine,
	}

	public enum GreenEquipment
	{
		None,
		Devastator,
		Eliminator,
	}

	public enum BlueEquipment
	{
		None,
		Shield1,
		Shield2,
		Shield3,
		Shield4,
	}
}
