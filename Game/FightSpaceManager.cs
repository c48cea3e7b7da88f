/// <summary>
/// Fight codes used by YtFight and YtRenderFSM; each equals the code it is compared with.
/// </summary>
public class FightSpaceManager
{
    // Compared with YtFight.GetGroup(): FightManager.FightGroup.
    public enum ENFIGHTGROUP
    {
        ENFIGHTGROUP_ATTCK = FightManager.FightGroup.ATTACK,
        ENFIGHTGROUP_DEF = FightManager.FightGroup.DEFENSE,
    }

    // Compared with YtAI.GetAttackMode(): YtAI.AttackModel (area, single heal, area heal).
    public enum ATTCETMODE
    {
        FIGHT_RANGE = YtAI.AttackModel.AREA,
        FIGHT_TREAT = YtAI.AttackModel.SINGLE_TREAT,
        FIGHT_TREAT_RANGE = YtAI.AttackModel.AREA_TREAT,
    }

    // FightData.SetDead/GetDead: FightManager.FighterDead.DEAD.
    public enum FIGHTISDEAD
    {
        TRUE = FightManager.FighterDead.DEAD,
    }
}
