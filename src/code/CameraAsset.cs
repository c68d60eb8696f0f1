using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Hook_FPS
{
    /// <summary>
    /// A camera that looks from Position at the point Forward, with its lens read from a settings file.
    /// </summary>
    class CameraAsset
    {
        private Vector3 _position;
        private Vector3 _forward;
        private Vector3 _up = Vector3.Up;
        private float _pitch;
        // The lens: field of view in degrees, near plane, far plane
        private float[] _lens;

        /// <summary>
        /// Loads the camera's lens from the settings asset at the given content path.
        /// </summary>
        public CameraAsset(string path, ContentManager content)
        {
            _lens = content.Load<float[]>(path);
        }

        /// <summary>
        /// A read and write instance of the camera's position
        /// </summary>
        public Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// A read and write instance of the point the camera looks at
        /// </summary>
        public Vector3 Forward
        {
            get { return _forward; }
            set { _forward = value; }
        }

        /// <summary>
        /// A read and write instance of the camera's up direction
        /// </summary>
        public Vector3 Up
        {
            get { return _up; }
            set { _up = value; }
        }

        /// <summary>
        /// A read only instance of the tilt of the view, in radians
        /// </summary>
        public float Pitch
        {
            get { return _pitch; }
        }

        /// <summary>
        /// A read only instance of the view matrix
        /// </summary>
        public Matrix View
        {
            get { return Matrix.CreateLookAt(_position, _forward, _up); }
        }

        /// <summary>
        /// Tilts the view by the given angle.
        /// </summary>
        public void RotateAboutX(float angle)
        {
            _pitch += angle;
        }

        /// <summary>
        /// Turns the view by the given angle. The player's model makes this turn and the
        /// camera follows the model, so the camera keeps no turn of its own.
        /// </summary>
        public void RotateAboutY(float angle)
        {
        }

        /// <summary>
        /// Returns the projection matrix of the lens for the given aspect ratio.
        /// </summary>
        public Matrix Projection(float aspectRatio)
        {
            return Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(_lens[0]), aspectRatio, _lens[1], _lens[2]);
        }
    }
}
