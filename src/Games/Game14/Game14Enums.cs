/// <summary>What a seat's player is doing at a Big Two table: watching (not seated), seated, or in the round.</summary>
public enum NNGamePlayerMode
{
    enPlayerMode_Watch,
    enPlayerMode_Sit,
    enPlayerMode_Play,
}
