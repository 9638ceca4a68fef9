using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PhysicsTests : EngineTest
    {
        [Fact]
        public void A_sensor_sees_the_player_come_in_and_go_out()
        {
            var sensor = new GameObject("视野范围");
            sensor.AddComponent<BoxCollider2D>().isTrigger = true;
            sensor.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
            var range = sensor.AddComponent<C_AI_范围检测>();

            var player = new GameObject("Player") { tag = "Player", layer = 3 };
            player.AddComponent<CircleCollider2D>();
            var rb = player.AddComponent<Rigidbody2D>();
            rb.gravityScale = 0;
            player.transform.position = new Vector3(-10, 0);
            rb.velocity = new Vector2(10, 0);

            Run(0.5f);
            Assert.False(range._范围内有玩家);
            Run(0.6f);
            Assert.True(range._范围内有玩家);
            Run(1f);
            Assert.False(range._范围内有玩家);
            Assert.True(((Vector2)range._目标位置).x > 1.5f);   // last seen where it left
            NoExceptions();
        }
    }
}
