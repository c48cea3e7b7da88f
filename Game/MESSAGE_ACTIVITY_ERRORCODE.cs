/// <summary>
/// Result codes of the activity exchange reply (ActivityExchange_Ack.nErrorCode), 90009xxx like
/// VarDef's activity codes.
/// </summary>
public enum MESSAGE_ACTIVITY_ERRORCODE
{
    ACTIVITY_EXCHANGE_SUCCESS_ACK = VarDef.CLIENTPROCODE_GAMEACTIVITY_ACTIVITYEXCHANGE_OK,
    // VarDef has no code for this; the next free activity code.
    ACTIVITY_EXCHANGE_FAIL_NOTENOUGHMATERIAL_ACK = 90009014,
}
