using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Enemy rules the grunts' jobs rest on, in their maps or beside the placed player.</summary>
    public class EnemyRuleTests : GruntTest
    {
        [Fact]
        public void In_203_an_alerted_狸侍长_stuck_on_the_stone_fades_and_lands_on_the_player()
        {
            Boot();
            NewGameIn(203);
            var b = Grunt<EnemyAI_狸侍长>("狸侍长_2");
            P.F_SetPos(new Vector2(5, -1.5f));    // 狸侍长_1 sees it and alerts 狸侍长_2
            RunUntil(() => b._死追玩家, 4);
            P.F_SetPos(new Vector2(0, -3));       // behind 障碍物_石台 from 狸侍长_2
            RunUntil(() => b._Data._Is虚幻, 10);
            Assert.InRange(b.transform.position.x, 15.4f, 16.5f);
            RunUntil(() => !b._Data._Is虚幻, 2);
            Assert.True(Vector2.Distance(b.transform.position, P.transform.position) < 1.5f);
            NoExceptions();
        }
    }
}
