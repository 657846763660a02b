using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StatsTests
{
    [Fact]
    public void TheyStartAtValeurStartAndCallBackOnChangeAndWhenRunningOut()
    {
        var vie = new StatTypeSO { nameType = "Vie" };
        var holder = new GameObject("holder").AddComponent<StatHolder>();
        holder.mesStats = new System.Collections.Generic.List<StatInstance> { new StatInstance { typeStat = vie, valeurStart = 3 } };
        Host.Step();
        StatInstance stat = holder.GetInstance(vie);
        Assert.Same(stat, holder.GetInstance("Vie"));
        Assert.Null(holder.GetInstance("Yeah"));
        Assert.Equal(3, stat.valeurActuel);
        int modified = 0, zero = 0;
        stat.onModify += () => modified++;
        stat.onZero += () => zero++;
        holder.IncrementStat(-2, vie);
        Assert.Equal((1, 0), (modified, zero));
        holder.IncrementStat(-3, "Vie");
        Assert.Equal((2, 1, -2f), (modified, zero, stat.valeurActuel));
    }
}
