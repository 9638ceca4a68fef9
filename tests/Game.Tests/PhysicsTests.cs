/*
 * Builds bare GameObjects with colliders and rigidbodies, with no prefabs and no game boot, and
 * steps the physics through Run. One test moves a player body through a trigger and reads
 * C_AI_范围检测's flag and last target position. The other rolls a player capsule toward a wall while
 * a heavier capsule pushes from behind. It checks at every step that the player's bounds stay left
 * of the wall and above the ground.
 */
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
            // The sensor's 4 by 4 box spans x from -2 to 2 around the origin.
            var range = sensor.AddComponent<C_AI_范围检测>();

            var player = new GameObject("Player") { tag = "Player", layer = 3 };
            player.AddComponent<CircleCollider2D>();
            var rb = player.AddComponent<Rigidbody2D>();
            rb.gravityScale = 0;
            player.transform.position = new Vector3(-10, 0);
            // No gravity and no drag, so the centre moves exactly 10 units per second. The default
            // circle has radius 0.5.
            rb.velocity = new Vector2(10, 0);

            // At 0.5 s the centre is at -5 and the circle's right edge at -4.5, still outside the
            // box edge at -2.
            Run(0.5f);
            Assert.False(range._范围内有玩家);
            // At 1.1 s the centre is near 1, inside the box. The circle first touches the box at
            // 0.75 s, when its right edge reaches -2.
            Run(0.6f);
            Assert.True(range._范围内有玩家);
            // At 2.1 s the centre is near 11. The circle left the box at about 1.25 s, when its
            // left edge passed 2.
            Run(1f);
            Assert.False(range._范围内有玩家);
            Assert.True(((Vector2)range._目标位置).x > 1.5f);   // last seen where it left
            NoExceptions();
        }

        [Fact]
        public void A_player_turning_to_roll_into_a_side_wall_while_a_boss_walks_into_it_stays_out_of_the_wall()
        {
            // Map_Base's right wall and ground: 1-unit static boxes on 障碍
            foreach (var (name, pos, size) in new[] { ("墙_右", new Vector2(30.5f, -1.5f), new Vector2(1, 8)), ("地面", new Vector2(0, -5.5f), new Vector2(62, 1)) })
            {
                // The wall box spans x 30 to 31 and y -5.5 to 2.5. The ground's top face is at y
                // -5, so both match the limits asserted below.
                var wall = new GameObject(name) { layer = 11 };
                wall.transform.position = pos;
                wall.AddComponent<BoxCollider2D>().size = size;
            }
            // the bodies of Player.prefab and 金甲犀.prefab
            Rigidbody2D Body(string name, int layer, float x, Vector2 size, Vector2 offset, float mass)
            {
                var go = new GameObject(name) { layer = layer };
                go.transform.position = new Vector3(x, -2);
                var box = go.AddComponent<CapsuleCollider2D>();
                box.size = size;
                box.offset = offset;
                var rb = go.AddComponent<Rigidbody2D>();
                rb.gravityScale = 0;
                rb.mass = mass;
                return rb;
            }
            // at 29.625 its box touches the wall while it faces left; it has turned right to roll, so the box is 0.1 in the wall
            var player = Body("Player", 3, 29.625f, new Vector2(0.85f, 0.375f), new Vector2(0.05f, 0.05f), 5);
            // The boss's box is 1.6 wide around 26.5, so its right edge starts at 27.3. Mass 50
            // against the player's 5.
            var boss = Body("金甲犀", 6, 26.5f, new Vector2(1.6f, 0.6f), new Vector2(0, 0.1f), 50);
            boss.drag = 5;
            var bounds = player.GetComponent<Collider2D>();
            player.velocity = new Vector2(18, 0);   // the roll: 翻滚速度
            for (int i = 0; i < 60; i++)
            {
                // Set again every step so its drag of 5 does not slow it: the boss keeps pushing
                // toward the wall at 7 units per second.
                boss.velocity = new Vector2(7, 0);      // 金甲犀's chase speed
                Run(1f / 30f);
                var b = bounds.bounds;
                // Allows 0.001 of slack past the wall face at x 30 and the ground top at y -5. The
                // failing step and bounds go into the message.
                Assert.True(b.max.x <= 30.001f && b.min.y >= -5.001f, $"step {i}: player box {b.min}..{b.max}");
                // From the second step on, the player moves right at 10 units per second for the
                // rest of 60 steps of 1/30 s, which is two seconds in all.
                player.velocity = new Vector2(10, 0);   // then D held: 正常移动速度
            }
        }
    }
}
