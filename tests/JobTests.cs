/*
 * Drives the real game with made-up input and checks the rules of movement, gravity, looking,
 * shooting, heat, hits, death and animation clips by their numbers. TestGame empties MonoGame's
 * own per-frame update so only Play's calls advance the game. Play builds the game, then feeds
 * Game1.Update one 1/60 s frame at a time with a keyboard and a mouse state it makes. Each test
 * first waits 150 frames (2.5 s) so player 1 has landed on the floor, then acts and asserts
 * positions, health, heat or clip numbers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Hook_FPS.Tests
{
    /// <summary>
    /// The real game, but for the frames that MonoGame plays with the machine's own keyboard and mouse.
    /// </summary>
    sealed class TestGame : Game1
    {
        /// <summary>
        /// With this left empty, RunOneFrame never reads the machine's keyboard or mouse, so
        /// nothing but Play.Frames moves the players.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
        }
    }

    /// <summary>
    /// Drives the real game frame by frame, 60 a second, with made-up keyboard and mouse states.
    /// </summary>
    sealed class Play : IDisposable
    {
        public readonly Game1 Game = new TestGame();
        /// <summary>
        /// Counts frames played; starting at 60 makes the first frame's total game time 61/60 s,
        /// about 1.017 s, and each frame adds 1/60 s.
        /// </summary>
        private int _frame = 60;

        public Play()
        {
            // Running one frame loads content, so the map and both players exist before any test
            // frame.
            Game.RunOneFrame();
        }

        public Player One
        {
            get { return Game.Players[0]; }
        }

        public Player Two
        {
            get { return Game.Players[1]; }
        }

        /// <summary>
        /// The mouse moved this far from the window's centre, with the left button as given.
        /// </summary>
        public MouseState Mouse(int dx = 0, int dy = 0, bool fire = false)
        {
            // Game1 centres the mouse at half the viewport's width and height, so a mouse with no
            // offset reads as no look at all.
            Point centre = Game.GraphicsDevice.Viewport.Bounds.Center;
            ButtonState left = fire ? ButtonState.Pressed : ButtonState.Released;
            return new MouseState(centre.X + dx, centre.Y + dy, 0, left,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        public void Frames(int count, params Keys[] keys)
        {
            Frames(count, Mouse(), keys);
        }

        /// <summary>
        /// Every frame in the loop gets the same keys and mouse; a press that must be new has to
        /// come after a frame without it.
        /// </summary>
        public void Frames(int count, MouseState mouse, params Keys[] keys)
        {
            for (int i = 0; i < count; i++)
            {
                _frame++;
                Game.Update(new GameTime(TimeSpan.FromSeconds(_frame / 60.0), TimeSpan.FromSeconds(1 / 60.0)),
                    new KeyboardState(keys), mouse);
            }
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    public class JobTests
    {
        const int STAND = 1, RUN = 2, JUMP = 3, DIE = 4, RUNBACKWARDS = 5;

        /// <summary>
        /// Returns how far player 1 moved over the given frames with the given keys held.
        /// </summary>
        static Vector3 Moved(Play play, int frames, params Keys[] keys)
        {
            Vector3 start = play.One.Model.Position;
            play.Frames(frames, keys);
            return play.One.Model.Position - start;
        }

        [Fact]
        public void Start_PlayerOneFallsOntoTheFloorWithPlayerTwoInView_AndEscapeQuits()
        {
            using (Play play = new Play())
            {
                bool exiting = false;
                play.Game.Exiting += (sender, args) => exiting = true;
                // Player 1 starts at height 100, and 150 frames later stands at 30 to 37.
                Assert.Equal(100, play.One.Model.Position.Y);
                play.Frames(150);
                float floorY = play.One.Model.Position.Y;
                Assert.InRange(floorY, 30, 37);
                Assert.Equal(Vector3.Zero, Moved(play, 10));

                CameraAsset camera = play.One.Camera;
                Vector3 look = Vector3.Normalize(camera.Forward - camera.Position);
                Assert.True(Vector3.Dot(look, Vector3.Normalize(play.Two.Model.Position - camera.Position)) > 0.95f);

                play.Frames(1, Keys.Escape);
                // Exit was asked for inside the previous frame; one more real frame runs before
                // the Exiting event is checked.
                play.Game.RunOneFrame();
                Assert.True(exiting);
            }
        }

        [Fact]
        public void Move_WalksAlongTheViewBackwardsAndSideways()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                Vector3 look = Vector3.Normalize(play.One.Camera.Forward - play.One.Camera.Position);
                Vector3 left = Vector3.Cross(play.One.Camera.Up, look);
                // Fifteen frames at the full 6 a frame is 90, so more than 20 along the view shows
                // the direction without pinning the speed.
                Assert.True(Vector3.Dot(Moved(play, 15, Keys.W), look) > 20);
                Assert.True(Vector3.Dot(Moved(play, 15, Keys.S), look) < -20);
                Assert.True(Vector3.Dot(Moved(play, 15, Keys.A), left) > 20);
                Assert.True(Vector3.Dot(Moved(play, 15, Keys.D), left) < -20);
            }
        }

        [Fact]
        public void Move_StrafingSlowsTo60Percent_ShiftWalksSlowly_AndAWallStops()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                play.Frames(30, Keys.W);
                // After 30 frames of W the walk is at 6 a frame; with A as well, the forward part
                // is 6 × 0.6 = 3.6 along Z.
                Assert.Equal(6, Moved(play, 1, Keys.W).Length(), 0.01);
                Assert.Equal(3.6, Moved(play, 1, Keys.W, Keys.A).Z, 0.01);
                Assert.Equal(2, Moved(play, 1, Keys.W, Keys.LeftShift).Length(), 0.01);

                play.Frames(200, Keys.W);
                // Two hundred more frames of W reach the wall whose face is at Z 500, and the next
                // 15 frames move no further in Z.
                Assert.InRange(play.One.Model.Position.Z, 470, 476);
                Assert.Equal(0, Moved(play, 15, Keys.W).Z);
            }
        }

        [Fact]
        public void Jump_RisesOnANewPressOfSpaceAndLandsBack()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                float floorY = play.One.Model.Position.Y;
                play.Frames(15, Keys.Space);
                Assert.True(play.One.Model.Position.Y > floorY + 20);
                play.Frames(120);
                // The landing is checked to within 6 of the floor height found before the jump.
                Assert.Equal(floorY, play.One.Model.Position.Y, 6.0);
                Assert.Equal(Vector3.Zero, Moved(play, 10));
            }
        }

        [Fact]
        public void Jump_NeedsANewPressAndNothingOverhead()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                play.Frames(15, Keys.Space);
                // Space held through the landing is not a new press, so the following frames of
                // Space raise nothing.
                play.Frames(120, Keys.Space);
                Assert.Equal(0, Moved(play, 15, Keys.Space).Y);

                // Under the low beam
                play.One.Model.Position = new Vector3(-225, 40, 0);
                play.Frames(30);
                Assert.Equal(0, Moved(play, 15, Keys.Space).Y);
            }
        }

        [Fact]
        public void SwitchGravity_OnceAJump_FallsOntoTheWallAndWalksOnIt()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                // A small turn first, so the gravity switch checked next picks Vector3.Right for
                // Up.
                play.Frames(1, play.Mouse(-200));
                play.Frames(3, Keys.Space);
                play.Frames(1, Keys.Space, Keys.E);
                Assert.Equal(Vector3.Right, play.One.Model.Up);
                // A second switch within the same jump leaves Up as it is.
                play.Frames(1, Keys.Space, Keys.Q);
                Assert.Equal(Vector3.Right, play.One.Model.Up);

                play.Frames(200);
                // Falling to the new Up lands on the wall at X -500, and walking then moves only
                // along Z.
                Assert.InRange(play.One.Model.Position.X, -470, -460);
                Assert.Equal(Vector3.Zero, Moved(play, 10));
                Vector3 walked = Moved(play, 15, Keys.W);
                Assert.True(walked.Z > 20);
                Assert.Equal(0, walked.X);
            }
        }

        [Fact]
        public void Look_MouseTurnsAndTiltsOnce_AStillMouseTurnsNothing()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                Vector3 expected = Vector3.Transform(play.One.Model.Forward, Matrix.CreateRotationY(-0.1f));
                // One frame of mouse 100 right and 50 down is expected to turn Forward by -0.1 rad
                // about Y and tilt the camera by 0.05 rad, so 0.001 rad per pixel; the still
                // frames after it must change neither.
                play.Frames(1, play.Mouse(100, 50));
                play.Frames(10);
                Assert.True(Vector3.Distance(expected, play.One.Model.Forward) < 0.001f);
                Assert.Equal(0.05, play.One.Camera.Pitch, 0.0001);
                Vector3 look = Vector3.Normalize(play.One.Camera.Forward - play.One.Camera.Position);
                Assert.True(look.Y < -0.04f);

                // The game puts the real mouse back in the window's centre each frame
                Mouse.SetPosition(0, 0);
                play.Frames(1);
                Assert.Equal(play.Mouse().Position, Mouse.GetState().Position);
            }
        }

        [Fact]
        public void Shoot_FiresALaserAlongTheViewThatDiesAtAWall()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                // At the 0.001 rad per pixel checked above, -1571 pixels turn Forward about 1.571
                // rad, so the asserts below expect the laser to fly along +X.
                play.Frames(1, play.Mouse(-1571));
                play.Frames(1, play.Mouse(fire: true));
                BulletObject laser = Array.Find(play.One.Bullets, b => b.IsAlive);
                Vector3 start = laser.Position;
                play.Frames(1);
                Assert.True(Vector3.Dot(laser.Position - start, Vector3.UnitX) > 49);
                play.Frames(15);
                Assert.False(laser.IsAlive);
            }
        }

        [Fact]
        public void Shoot_AtMostOneEvery100ms_AndOverheatsAt41For4Seconds()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                // Sixty frames is one second of holding fire; at most one shot every 100 ms makes
                // heat 8 to 10.
                play.Frames(60, play.Mouse(fire: true));
                Assert.InRange(play.One.WeaponState, 8, 10);
                play.Frames(300, play.Mouse(fire: true));
                Assert.Equal(41, play.One.WeaponState);
                // Two hundred thirty frames is about 3.83 s, when heat must still be 41; 20 more,
                // about 4.17 s, finds it back at 5.
                play.Frames(230);
                Assert.Equal(41, play.One.WeaponState);
                play.Frames(20);
                Assert.Equal(5, play.One.WeaponState);
                play.Frames(1, play.Mouse(fire: true));
                Assert.Equal(6, play.One.WeaponState);
            }
        }

        [Fact]
        public void HitAndDie_LasersTakeHealthToZero_ThenDyingLasts1300ms()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                play.Frames(1, play.Mouse(fire: true));
                play.Frames(10);
                // Player 2 stands at Z 200 in player 1's view, so one shot is expected to reach it
                // within 10 frames and take 10 of its 100 health.
                Assert.Equal(90, play.Two.Health);
                Assert.Contains("player 1 health 100, heat 1 - player 2 health 90", play.Game.Window.Title);

                // Ten hits take health from 100 to 0; the loop stops at zero or after 200 frames.
                for (int frame = 0; frame < 200 && play.Two.Health > 0; frame++)
                {
                    play.Frames(1, play.Mouse(fire: true));
                }
                play.Frames(30, play.Mouse(fire: true));
                Assert.Equal(0, play.Two.Health);
                Assert.Equal(DIE, play.Two.Model.AnimationIndex);
                // Counted from the first frame at zero health, 30 + 40 = 70 frames (about 1167 ms)
                // must leave player 2 alive, and 80 frames (about 1333 ms) must not.
                play.Frames(40);
                Assert.True(play.Two.IsAlive);
                play.Frames(10);
                Assert.False(play.Two.IsAlive);
            }
        }

        [Fact]
        public void Animate_TheModelKeepsTheClipItsStatePicks()
        {
            using (Play play = new Play())
            {
                play.Frames(150);
                Assert.Equal(STAND, play.One.Model.AnimationIndex);
                play.Frames(2, Keys.W);
                Assert.Equal(RUN, play.One.Model.AnimationIndex);
                Assert.True(play.One.Model.PlaybackStatus);
                play.Frames(2, Keys.S);
                Assert.Equal(RUNBACKWARDS, play.One.Model.AnimationIndex);
                // Two still frames let Space count as a new press for the jump.
                play.Frames(2);
                play.Frames(2, Keys.Space);
                Assert.Equal(JUMP, play.One.Model.AnimationIndex);
            }
        }
    }
}
