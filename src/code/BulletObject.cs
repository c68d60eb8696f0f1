using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Hook_FPS
{
    /// <summary>
    /// A laser shot by a player: its model, flight and the spheres it hits with.
    /// </summary>
    class BulletObject
    {
        // The radius of each of the laser's bounding spheres
        const float RADIUS = 2.0f;

        /// <summary>
        /// The laser's bounding spheres, along its length; Player sets their centres.
        /// </summary>
        public BoundingSphere BoundSphere = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere1 = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere2 = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere3 = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere4 = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere5 = new BoundingSphere(Vector3.Zero, RADIUS);
        public BoundingSphere BoundSphere6 = new BoundingSphere(Vector3.Zero, RADIUS);

        private Model _model;
        private bool _isAlive;
        private int _shooter;
        private Vector3 _position;
        private Vector3 _forward;
        private Vector3 _up;
        private Vector3 _velocity;

        /// <summary>
        /// A read and write instance of the laser's model
        /// </summary>
        public Model Model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// A read and write instance of whether the laser is flying
        /// </summary>
        public bool IsAlive
        {
            get { return _isAlive; }
            set { _isAlive = value; }
        }

        /// <summary>
        /// A read and write instance of the number of the player who shot the laser
        /// </summary>
        public int Shooter
        {
            get { return _shooter; }
            set { _shooter = value; }
        }

        /// <summary>
        /// A read and write instance of the laser's position
        /// </summary>
        public Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// A read and write instance of the laser's forward direction
        /// </summary>
        public Vector3 Forward
        {
            get { return _forward; }
            set { _forward = value; }
        }

        /// <summary>
        /// A read and write instance of the laser's up direction
        /// </summary>
        public Vector3 Up
        {
            get { return _up; }
            set { _up = value; }
        }

        /// <summary>
        /// A read and write instance of the laser's step each frame
        /// </summary>
        public Vector3 Velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }
    }
}
