using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Hook_FPS
{
    /// <summary>
    /// A model placed in the world, with the direction it faces and the state of its animation.
    /// The placeholder art has no animation clips, so the clip numbers are kept as state only.
    /// </summary>
    class ModelAsset
    {
        /// <summary>
        /// The model's position in the world.
        /// </summary>
        public Vector3 Position;

        private Model _model;
        private Vector3 _up = Vector3.Up;
        private Vector3 _forward = Vector3.Forward;
        private Matrix _world;
        private float _yaw;
        private float _pitch;
        private int _animationIndex;
        private int _oldAnimationIndex;
        private bool _playbackStatus;
        private TimeSpan _lastPlayCommand;

        /// <summary>
        /// Loads the model at the given content path.
        /// </summary>
        public ModelAsset(string path, ContentManager content)
        {
            _model = content.Load<Model>(path);
            CalculateWorld();
        }

        /// <summary>
        /// A read and write instance of the model's up direction, kept exactly as set
        /// </summary>
        public Vector3 Up
        {
            get { return _up; }
            set { _up = value; }
        }

        /// <summary>
        /// A read and write instance of the model's forward direction
        /// </summary>
        public Vector3 Forward
        {
            get { return _forward; }
            set { _forward = value; }
        }

        /// <summary>
        /// A read only instance of the world matrix made by CalculateWorld
        /// </summary>
        public Matrix World
        {
            get { return _world; }
        }

        /// <summary>
        /// The turn about Up that CalculateWorld makes once
        /// </summary>
        public float Yaw
        {
            set { _yaw = value; }
        }

        /// <summary>
        /// The tilt of the view; the player tilts its camera itself
        /// </summary>
        public float Pitch
        {
            set { _pitch = value; }
        }

        /// <summary>
        /// A read and write instance of the current clip number
        /// </summary>
        public int AnimationIndex
        {
            get { return _animationIndex; }
            set { _animationIndex = value; }
        }

        /// <summary>
        /// A read and write instance of the previous clip number
        /// </summary>
        public int OldAnimationIndex
        {
            get { return _oldAnimationIndex; }
            set { _oldAnimationIndex = value; }
        }

        /// <summary>
        /// A read and write instance of whether a clip is playing
        /// </summary>
        public bool PlaybackStatus
        {
            get { return _playbackStatus; }
            set { _playbackStatus = value; }
        }

        /// <summary>
        /// The game time at which the current clip was started
        /// </summary>
        public TimeSpan LastPlayCommand
        {
            get { return _lastPlayCommand; }
        }

        /// <summary>
        /// Moves the model.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            Position += translation;
        }

        /// <summary>
        /// Starts the current clip at this game time.
        /// </summary>
        public void Play(GameTime gameTime)
        {
            _playbackStatus = true;
            _lastPlayCommand = gameTime.TotalGameTime;
        }

        /// <summary>
        /// Keeps the current clip going. The placeholder art has no clips, so there is no pose to advance.
        /// </summary>
        public void Update(GameTime gameTime)
        {
        }

        /// <summary>
        /// Turns Forward about Up by this frame's yaw, keeps it at right angles to Up,
        /// and builds the world matrix.
        /// </summary>
        public void CalculateWorld()
        {
            _forward = Vector3.Transform(_forward, Matrix.CreateFromAxisAngle(_up, _yaw));
            _forward = Vector3.Normalize(_forward - _up * Vector3.Dot(_forward, _up));
            _yaw = 0;
            _world = Matrix.CreateWorld(Position, _forward, _up);
        }

        /// <summary>
        /// Draws the model at its world matrix.
        /// </summary>
        public void Draw(Matrix view, Matrix projection)
        {
            Draw(_model, _world, view, projection);
        }

        /// <summary>
        /// Draws a model with the given world, view and projection matrices.
        /// </summary>
        public static void Draw(Model model, Matrix world, Matrix view, Matrix projection)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = mesh.ParentBone.Transform * world;
                    effect.View = view;
                    effect.Projection = projection;
                }
                mesh.Draw();
            }
        }
    }
}
