using LotteryProto;

/// <summary>A row of the quick bet page (Game16Item2-5): its place, its odds from the room, the kind of bet chosen on
/// it (0: none) and its odds, and clearing it.</summary>
public interface IJoyBtn
{
    void setItemId(int id);
    void AllCoinTime(oneRoom a);
    int getBetType();
    float getOdds();
    void resetBtn();
}
