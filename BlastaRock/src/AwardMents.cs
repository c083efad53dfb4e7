/*
 * Lists award identifiers as enum values numbered from zero in declared order.
 */
namespace BlastaRock
{
	public enum AwardMents
	{
		CombatTrained,
		CampaignComplete,
		CongratzCol,
		Devastated,
		Eliminated,
		PerfectlyTimed,
		BBGun,
		BuiltToRam,
		MasterAtArms,
	}
}
