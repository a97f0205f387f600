using System.Collections.Generic;

/// <summary>
/// The ranking: the rival companies' fame.
/// </summary>
public class RankManager : Singleton<RankManager>
{
    /// <summary>
    /// The rivals' starting fame, highest first, joined with '|' as PlayerData.CurrentRank reads it.
    /// </summary>
    public string CreateDefaultRank()
    {
        List<int> fames = new List<int>();
        for (int i = ConstantData.RANK_MAX_COM; i > 0; i--)
        {
            fames.Add(i * 1000);
        }
        return Tools.ListToString(fames, '|');
    }
}
