using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Hook_FPS
{
    /// <summary>
    /// The game: the map's boxes, two players and the hits of their lasers, seen through player 1's camera.
    /// </summary>
    class Game1 : Game
    {
        // The health a laser takes from the player it hits
        const int HITDAMAGE = 10;

        private GraphicsDeviceManager _graphics;
        // The map's boxes; the last is the whole arena
        private BoundingBox[] _map;
        // A unit box, scaled to draw each of the map's boxes
        private Model _box;
        private Player[] _players;
        // The mouse at the window's centre
        private MouseState _centreMouseState;

        /// <summary>
        /// Game1 constructor.
        /// </summary>
        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
        }

        /// <summary>
        /// A read only instance of the players, player 1 first
        /// </summary>
        public Player[] Players
        {
            get { return _players; }
        }

        /// <summary>
        /// Makes the map and the two players.
        /// </summary>
        protected override void LoadContent()
        {
            _map = new BoundingBox[]
            {
                new BoundingBox(new Vector3(-540, -40, -540), new Vector3(540, 0, 540)),    // floor
                new BoundingBox(new Vector3(-540, 0, -540), new Vector3(-500, 400, 540)),   // walls
                new BoundingBox(new Vector3(500, 0, -540), new Vector3(540, 400, 540)),
                new BoundingBox(new Vector3(-540, 0, -540), new Vector3(540, 400, -500)),
                new BoundingBox(new Vector3(-540, 0, 500), new Vector3(540, 400, 540)),
                new BoundingBox(new Vector3(-540, 400, -540), new Vector3(540, 440, 540)),  // ceiling
                new BoundingBox(new Vector3(100, 0, 300), new Vector3(200, 100, 400)),      // a block
                new BoundingBox(new Vector3(-300, 60, -100), new Vector3(-150, 100, 100)),  // a low beam
                new BoundingBox(new Vector3(-540, -40, -540), new Vector3(540, 440, 540)),  // the whole arena
            };
            _box = Content.Load<Model>("Content/Models/box");

            _centreMouseState = new MouseState(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2, 0,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            Mouse.SetPosition(_centreMouseState.X, _centreMouseState.Y);

            _players = new Player[2];
            for (int p = 0; p < _players.Length; p++)
            {
                _players[p] = new Player("Content/Models/player", "Content/camera", Content, _graphics, _centreMouseState, _map, p + 1);
            }
            // Player 2 stands in player 1's view
            _players[1].Model.Position.Z = 200;
        }

        /// <summary>
        /// Plays one frame with the keyboard and the mouse.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            Update(gameTime, Keyboard.GetState(), Mouse.GetState());
            base.Update(gameTime);
        }

        /// <summary>
        /// Plays one frame with player 1's keyboard and mouse states, then puts the mouse back in the centre.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState keyboardState, MouseState mouseState)
        {
            if (keyboardState.IsKeyDown(Keys.Escape))
            {
                Exit();
            }

            if (_players[0].IsAlive)
            {
                _players[0].Update(gameTime, keyboardState, mouseState);
            }
            if (_players[1].IsAlive)
            {
                _players[1].Update(gameTime, new KeyboardState(), _centreMouseState);
            }

            // A laser that meets another player's sphere around the whole model takes health from that player
            foreach (Player target in _players.Where(p => p.IsAlive))
            {
                foreach (BulletObject bullet in _players.SelectMany(p => p.Bullets).Where(b => b.IsAlive && b.Shooter != target.PlayerNumber))
                {
                    BoundingSphere[] spheres = { bullet.BoundSphere, bullet.BoundSphere1, bullet.BoundSphere2,
                        bullet.BoundSphere3, bullet.BoundSphere4, bullet.BoundSphere5, bullet.BoundSphere6 };
                    if (spheres.Any(s => s.Intersects(target.BoundSpheres[0])))
                    {
                        bullet.IsAlive = false;
                        target.Health = Math.Max(0, target.Health - HITDAMAGE);
                    }
                }
            }

            Window.Title = "Hook_FPS - player 1 health " + _players[0].Health + ", heat " + _players[0].WeaponState +
                " - player 2 health " + _players[1].Health;
            Mouse.SetPosition(_centreMouseState.X, _centreMouseState.Y);
        }

        /// <summary>
        /// Draws the map, the live players and their lasers through player 1's camera.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            Matrix view = _players[0].Camera.View;
            Matrix projection = _players[0].Camera.Projection(GraphicsDevice.Viewport.AspectRatio);

            for (int b = 0; b < _map.Length - 1; b++)
            {
                Matrix world = Matrix.CreateScale(_map[b].Max - _map[b].Min) * Matrix.CreateTranslation((_map[b].Max + _map[b].Min) / 2);
                ModelAsset.Draw(_box, world, view, projection);
            }
            foreach (Player player in _players.Where(p => p.IsAlive))
            {
                player.Model.Draw(view, projection);
                foreach (BulletObject bullet in player.Bullets.Where(b => b.IsAlive))
                {
                    ModelAsset.Draw(bullet.Model, Matrix.CreateWorld(bullet.Position, bullet.Forward, bullet.Up), view, projection);
                }
            }
            base.Draw(gameTime);
        }
    }
}
