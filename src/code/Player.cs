/*
 * Simulates one player of a 3D shooter every frame: it reads the keyboard and mouse, moves the
 * model with acceleration, jumping, gravity and a Q/E gravity switch, and blocks movement with
 * small probe spheres tested against the map's boxes. It also places a camera on the model and
 * fires pooled bullets under a heat limit. Update is the only public per-frame entry and runs
 * UpdateKeyboard, UpdatePlayerSpheres, the model update, UpdateMouse, the world and camera update,
 * firing and cooling, then UpdateBullets, in that order. Collision results are lists of sphere
 * indices that the Detected helpers turn into flags. One _coolDown timestamp serves both the fire
 * interval and cooling, so firing delays cooling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Hook_FPS
{
    /// <summary>
    /// Each instance keeps its own bullet pool, probe spheres, input history and heat, and copies
    /// its PlayerNumber into the bullets it fires; it is built once with the map boxes and the
    /// starting mouse state, then driven by Update.
    /// </summary>
    class Player
    {
        /// <summary>
        /// Animation clip indices written to the model's AnimationIndex. JUMP also serves as the
        /// jump flag, because UpdateKeyboard rebuilds _isJumping from it every frame, and DIE marks
        /// that the death sequence in Update has begun.
        /// </summary>
        const int TPOSE = 0;
        const int STAND = 1;
        const int RUN = 2;
        const int JUMP = 3;
        const int DIE = 4;
        const int RUNBACKWARDS = 5;
        /// <summary>
        /// Added to _upVelocity once per frame while airborne, with no scaling by elapsed time;
        /// from rest it takes 60 frames to reach the clamp of -6.
        /// </summary>
        const float GRAVITY_ACCELERATION = -0.1f;
        /// <summary>
        /// Added to _velocity on each frame a movement key is held, and to _upVelocity while Space
        /// is held early in a jump; at 0.25 per frame, speed climbs from 0 to MAXSPEED 6 in 24
        /// frames.
        /// </summary>
        const float ACCELERATION = 0.25f;

        // The maximum speed the player can walk at.
        const float MAXSPEED = 6.0f;
        // The Maximum number of bullets that can exist at a time
        const int NUMBULLETS = 30;
        // The speed at which the bullets move
        const float BULLETSPEED = 50.0f;
        // The temperature the gun can be before it over heats
        const int OVERHEAT = 41;
        // The seconds it takes the gun to cool down after overheat
        const int OVERHEATWAIT = 4;

        //The Player's model
        private ModelAsset _model;
        // The player's camera is a member of the player class
        private CameraAsset _camera;
        // Ammo members
        private BulletObject[] _bullets;
        // Bounding shpere members
        private BoundingSphere[] _boundingSpheres;
        // KeyboardState is used to determine the keyboard state.
        private KeyboardState _keyboardState;

        //MouseState is used to determine the original mouse state.
        private MouseState _originalMouseState;

        // Mouse state is used to determine the new mouse state
        private MouseState _previousMouseState;

        /// <summary>
        /// Game time at which the latest jump began; UpdateKeyboard measures seconds from it for
        /// the 0.25 s boost window and the 0.25 s minimum before landing.
        /// </summary>
        private TimeSpan _jumpTimeSpan;

        /// <summary>
        /// Horizontal speed applied along each held movement key; the standing paths in
        /// UpdateKeyboard reset it to 0.
        /// </summary>
        private float _velocity;
        /// <summary>
        /// Speed along the model's current Up, positive away from the floor; ground contact zeroes
        /// it, and so does a ceiling hit while rising.
        /// </summary>
        private float _upVelocity;

        /// <summary>
        /// Stays true during the death animation and becomes false only after that animation has
        /// run for 1300 ms.
        /// </summary>
        private bool _isAlive = true;

        /// <summary>
        /// True while the JUMP clip is set; gates landing and the Q/E gravity switch.
        /// </summary>
        private bool _isJumping;

        /// <summary>
        /// Limits the gravity switch to once per time off the ground: set when Q or E changes Up,
        /// cleared when the GROUND probe touches a box.
        /// </summary>
        private bool _gravityChanged;
        /// <summary>
        /// Update starts the death sequence only when this is exactly 0; any other value, negative
        /// ones included, keeps the player acting.
        /// </summary>
        private int _health = 100;


        /// <summary>
        /// Weapon heat: plus one per shot, minus one per 300 ms without firing, clamped to
        /// 0..OVERHEAT. At OVERHEAT firing stops until the OVERHEATWAIT reset.
        /// </summary>
        private int _weaponState = 0;

        /// <summary>
        /// Copied into the Shooter field of every bullet this player fires.
        /// </summary>
        private int _playerNumber;

        /// <summary>
        /// Timestamp shared by three timers: the 100 ms fire interval in UpdateMouse, the 300 ms
        /// cooling step and the overheat wait in Update. Every shot and every cooling step restamps
        /// it.
        /// </summary>
        private TimeSpan _coolDown;

        /// <summary>
        /// Names the slots of _boundingSpheres; SIZE is the slot count, 14, and sizes the array.
        /// The offsets noted here are measured along the model's own axes in UpdatePlayerSpheres.
        /// </summary>
        private enum spheres
        {
            BIG, 			// sphere around whole model
            BODY,			// sphere at center of body
            UP, 			// sphere up 20
            DOWN, 			// sphere down 20
            LEFT, 			// sphere left 20
            RIGHT, 			// sphere right 20
            FRONT,			// sphere forward 20
            BACK,			// sphere backwards 20
            GROUND, 		// sphere at feet
            GROUNDFRONT,	// sphere at front of feet
            GROUNDBACK,		// sphere at back of feet
            GROUNDLEFT, 	// sphere right of left foot
            GROUNDRIGHT,	// sphere right of right foot
            /// <summary>
            /// Radius 4, placed above the body and 8 units along -Forward; moved every frame and
            /// exposed through BoundSpheres, but DetectCollisions does not test it against the map.
            /// </summary>
            HEAD,
            SIZE,			// number of spheres
        };

        // Store the map walls
        BoundingBox[] _mapWalls;

        /// <summary>
        /// A read and write instance of the model class
        /// </summary>
        public ModelAsset Model
        {

            get { return _model; }
            set { _model = value; }

        }

        /// <summary>
        /// A read and write instance of the camera class
        /// </summary>
        public CameraAsset Camera
        {

            get { return _camera; }
            set { _camera = value; }

        }

        /// <summary>
        /// A read and write instance of the isAlive variable
        /// </summary>
        public bool IsAlive
        {

            get { return _isAlive; }
            set { _isAlive = value; }

        }

        /// <summary>
        /// A read only instance of the bullets varible
        /// </summary>
        public BulletObject[] Bullets
        {
            // Returns the pool array itself, so callers see the live bullets, dead slots included,
            // and can change them.
            get { return _bullets; }
        }

        /// <summary>
        /// A read only instance of the bounding sphere member
        /// </summary>
        public BoundingSphere[] BoundSpheres
        {
            // Returns the live array; BoundingSphere is a struct, so changing a copy read from one
            // element does not move the player's sphere.
            get { return _boundingSpheres; }

        }

        /// <summary>
        /// A read and write instance of the health member
        /// </summary>
        public int Health
        {

            // Setting this to 0 starts the death sequence on the next Update.
            get { return _health; }
            set { _health = value; }

        }

        /// <summary>
        /// A read and write instance of the weaponState member
        /// </summary>
        public int WeaponState
        {

            get { return _weaponState; }
            // A value of OVERHEAT or more blocks firing; Update clamps it back into 0..OVERHEAT
            // each frame.
            set { _weaponState = value; }

        }

        /// <summary>
        /// A read and write instance of the playerNumber member
        /// </summary>
        public int PlayerNumber
        {
            get { return _playerNumber; }
            set { _playerNumber = value; }

        }
        /// <summary>
        /// Player class constructor.
        /// </summary>
        public Player(string ModelAssetPath, string CameraAssetPath, ContentManager content, GraphicsDeviceManager graphics, MouseState newMouseState, BoundingBox[] mapBoundingBoxes, int playerNum)
        {

            _playerNumber = playerNum;
            // Load the model.
            _model = new ModelAsset(ModelAssetPath, content);
            // The player spawns 100 units up; gravity in UpdateKeyboard pulls it along -Up until
            // the GROUND probe touches a box.
            _model.Position.Y = 100;

            // Every sphere starts at the spawn point, and only the radii matter here because
            // UpdatePlayerSpheres moves the centres every frame. BIG, radius 37, is the
            // broad-phase sphere; BODY is 15, HEAD 4 and the probes 10.
            _boundingSpheres = new BoundingSphere[(int)spheres.SIZE];

            // create the bounding sphere for the player
            BoundingSphere bigSphere = new BoundingSphere(
                    _model.Position, 37);
            BoundingSphere bodySphere = new BoundingSphere(
                    _model.Position, 15);
            BoundingSphere upSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere downSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere leftSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere rightSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere frontSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere backSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere groundSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere groundFrontSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere groundBackSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere groundLeftSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere groundRightSphere = new BoundingSphere(
                    _model.Position, 10);
            BoundingSphere headSphere = new BoundingSphere(
                    _model.Position, 4);

            _boundingSpheres[(int)spheres.BIG] = bigSphere;
            _boundingSpheres[(int)spheres.BODY] = bodySphere;
            _boundingSpheres[(int)spheres.UP] = upSphere;
            _boundingSpheres[(int)spheres.DOWN] = downSphere;
            _boundingSpheres[(int)spheres.LEFT] = leftSphere;
            _boundingSpheres[(int)spheres.RIGHT] = rightSphere;
            _boundingSpheres[(int)spheres.FRONT] = frontSphere;
            _boundingSpheres[(int)spheres.BACK] = backSphere;
            _boundingSpheres[(int)spheres.GROUND] = groundSphere;
            _boundingSpheres[(int)spheres.GROUNDFRONT] = groundFrontSphere;
            _boundingSpheres[(int)spheres.GROUNDBACK] = groundBackSphere;
            _boundingSpheres[(int)spheres.GROUNDLEFT] = groundLeftSphere;
            _boundingSpheres[(int)spheres.GROUNDRIGHT] = groundRightSphere;
            _boundingSpheres[(int)spheres.HEAD] = headSphere;

            // Load the camera.
            _camera = new CameraAsset(CameraAssetPath, content);


            // Fixed pool created once; Shoot reuses dead slots rather than allocating, so no more
            // than NUMBULLETS bullets are ever in flight.
            _bullets = new BulletObject[NUMBULLETS];

            // Create the bullets and load one model for all.
            _bullets[0] = new BulletObject();
            // Model is a reference type, so every slot filled below points at this single loaded
            // model.
            _bullets[0].Model = content.Load<Model>("Content/Models/redLaser");

            // The remaining bullets share the first bullet's model
            for (int b = 1; b < NUMBULLETS; b++)
            {
                _bullets[b] = new BulletObject();
                _bullets[b].Model = _bullets[0].Model;
            }

            // The last box is treated as the arena bounds: bullets must stay wholly inside it, and
            // both collision loops skip it. The array needs at least one box, or UpdateBullets
            // indexes position -1.
            _mapWalls = mapBoundingBoxes;

            // The game starts with the mouse in the center 
            // of the screen. This variable stores its original position
            _originalMouseState = newMouseState;

            // The previous state is originally the same as the current
            _previousMouseState = newMouseState;

            // The starting velocity is 0.0f
            _velocity = 0.0f;
            _upVelocity = 0.0f;
        }


        /// <summary>
        /// Checks the keyboard state
        /// </summary>
        private bool CheckKeys(Keys[] inKeys, Keys whichKey)
        {
            // Linear scan of the pressed keys; returns on the first match and false for an empty
            // array.
            for (int i = 0; i < inKeys.Length; i++)
            {
                if (inKeys[i] == whichKey)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Updates the keyboard.  Handles the users input.
        /// </summary>
        private void UpdateKeyboard(GameTime gameTime, KeyboardState newKeyboardState)
        {
            // The translation vector, set to zero each frame
            Vector3 translation = Vector3.Zero;

            // Detect any collisions
            List<int> collisions = DetectCollisions();

            // Find if any collisions are with a wall
            bool groundCollision = GroundDetected(collisions);
            // These flags come from probe centres set by UpdatePlayerSpheres on the previous
            // Update, because Update calls it after this method. Each flag blocks movement toward
            // its side for this frame only.
            bool wallUpCollision = WallUpDetected(collisions);
            bool wallDownCollision = WallDownDetected(collisions);
            bool wallFrontCollision = WallFrontDetected(collisions);
            bool wallBackCollision = WallBackDetected(collisions);
            bool wallLeftCollision = WallLeftDetected(collisions);
            bool wallRightCollision = WallRightDetected(collisions);
            bool wallBodyCollision = WallBodyDetected(collisions);
            bool groundFrontCollision = GroundFrontDetected(collisions);
            bool groundBackCollision = GroundBackDetected(collisions);
            bool groundLeftCollision = GroundLeftDetected(collisions);
            bool groundRightCollision = GroundRightDetected(collisions);

            // A SpaceButton is pressed if the button is not pressed
            // in last frame, but is pressed in this frame.
            Boolean newSpace = newKeyboardState.IsKeyDown(Keys.Space) &&
                              _keyboardState.IsKeyUp(Keys.Space);


            // Used to determine when the space button was first pressed
            _keyboardState = newKeyboardState;


            // newSpace was computed before _keyboardState was overwritten; in the other order the
            // new state would be compared with itself and no fresh press would register.
            Keys[] pressedKeys = _keyboardState.GetPressedKeys();

            // To determine if the model is to move
            bool ShouldTranslate = CheckKeys(pressedKeys, Keys.W);
            bool ShouldTranslateBackwards = CheckKeys(pressedKeys, Keys.S);
            bool ShouldTranslateLeft = CheckKeys(pressedKeys, Keys.A);
            bool ShouldTranslateRight = CheckKeys(pressedKeys, Keys.D);

            // Q and E act further down, and only in the middle of a jump.
            bool ShouldAdjustGravityLeft = CheckKeys(pressedKeys, Keys.Q);
            bool ShouldAdjustGravityRight = CheckKeys(pressedKeys, Keys.E);

            bool ShouldJump = CheckKeys(pressedKeys, Keys.Space);

            // Seconds since the last recorded jump start; before any jump _jumpTimeSpan is zero,
            // so this equals the total game time.
            double time = gameTime.TotalGameTime.Subtract(_jumpTimeSpan).TotalSeconds;
            // Jump state comes from the animation, so anything that moves AnimationIndex off JUMP
            // also ends the jump.
            _isJumping = _model.AnimationIndex == JUMP;

            // A jump starts only on the frame Space goes down, meaning held now and up last frame,
            // with no box touching the UP probe. Holding Space does not chain jumps, and ground
            // contact is not checked here.
            if (_isJumping == false && ShouldJump == true && newSpace == true && wallUpCollision == false)
            {
                // Set the time the jump begins
                _jumpTimeSpan = gameTime.TotalGameTime;
                _upVelocity += 2.0f;
                _model.OldAnimationIndex = _model.AnimationIndex;
                _model.AnimationIndex = JUMP;
                _isJumping = true;
                _model.Play(gameTime);
            }
            else if (_isJumping == true)
            {

                // The 0.25 s minimum stops a GROUND contact right after take-off from ending the
                // jump. A ceiling contact also postpones landing.
                if (time > .25 && groundCollision == true && wallUpCollision == false)
                {
                    _isJumping = false;
                    // Landing without movement keys picks RUNBACKWARDS, but ground contact zeroes
                    // _upVelocity, so translation stays zero and the check near the end of this
                    // method switches the clip to STAND.
                    if (ShouldTranslate == true || ShouldTranslateLeft == true || ShouldTranslateRight == true)
                    {
                        _model.OldAnimationIndex = _model.AnimationIndex;
                        _model.AnimationIndex = RUN;
                    }
                    else
                    {
                        _model.OldAnimationIndex = _model.AnimationIndex;
                        _model.AnimationIndex = RUNBACKWARDS;
                    }
                }
            }
            else if ((ShouldTranslate == true || ShouldTranslateLeft == true || ShouldTranslateRight == true) && 
                        _isJumping == false && ShouldTranslateBackwards == false)
            {
                // Forward or sideways input without S runs. Play is called only while playback is
                // stopped, so a running clip is not restarted every frame.
                _model.OldAnimationIndex = _model.AnimationIndex;
                _model.AnimationIndex = RUN;
                if (_model.PlaybackStatus == false)
                {
                    _model.Play(gameTime);
                }
            }
            else if (ShouldTranslateBackwards == true && _isJumping == false
                        && ShouldTranslate == false)
            {
                // S alone plays the backwards clip. W and S together fall through to the standing
                // branch, and their two translations cancel further down.
                _model.OldAnimationIndex = _model.AnimationIndex;
                _model.AnimationIndex = RUNBACKWARDS;
                if (_model.PlaybackStatus == false)
                {
                    _model.Play(gameTime);
                }
            }
            else
            {
                // Standing clears the jump, stops playback and sets speed to 0; a movement key
                // held this frame still adds ACCELERATION just below, so speed restarts at 0.25.
                _isJumping = false;
                _model.PlaybackStatus = false;
                _model.OldAnimationIndex = _model.AnimationIndex;
                _model.AnimationIndex = STAND;
                _velocity = 0.0f;
            }

            // Acceleration applies whenever a movement key is held, whether or not that direction
            // is blocked; the clamps below cap the result.
            if (ShouldTranslate == true || ShouldTranslateBackwards == true
                    || ShouldTranslateLeft == true || ShouldTranslateRight == true)
            {
                // If moving, increment velocity
                _velocity += ACCELERATION;
            }

            // During the first 0.25 s after a jump starts, holding Space adds 0.25 per frame to
            // the rise instead of applying gravity. Horizontal speed is forced into 3..6 in the
            // air: 0 becomes 3, and 6 with W held becomes 6.25 - 0.3 = 5.95.
            if (ShouldJump == true && wallUpCollision == false && time < .25)
            {
                _upVelocity += ACCELERATION;
                _velocity -= .3f;
                _velocity = MathHelper.Clamp(_velocity, 3, MAXSPEED); //move slowly forward when jumping and holding space

            }
            else if (groundCollision)
            {
                // Ground contact stops vertical motion and re-arms the gravity switch.
                _upVelocity = 0;
                _gravityChanged = false;
            }
            else
            {
                // In free fall gravity takes 0.1 per frame off the rise, and horizontal speed gets
                // the same 3..6 treatment as in the boost branch.
                _upVelocity += GRAVITY_ACCELERATION;
                _velocity -= .3f;
                _velocity = MathHelper.Clamp(_velocity, 3, MAXSPEED);

            }
            // A ceiling contact cancels only upward speed, so a player already moving down keeps
            // falling.
            if (wallUpCollision && _upVelocity > 0)
            {
                _upVelocity = 0;
            }
            // Both speeds are capped at ±6 per frame. Left Shift then limits horizontal speed to
            // ±2, which overrides the airborne minimum of 3.
            _upVelocity = MathHelper.Clamp(_upVelocity, -MAXSPEED, MAXSPEED);
            // Vertical motion follows the model's current Up, so after a gravity switch a falling
            // player moves toward the new floor.
            translation += _model.Up * _upVelocity;
            _velocity = MathHelper.Clamp(_velocity, -MAXSPEED, MAXSPEED);
            if (newKeyboardState.IsKeyDown(Keys.LeftShift))
            {
                _velocity = MathHelper.Clamp(_velocity, -2, 2);
            }



            // Combining W or S with A or D scales the speed by 0.6 on each axis: 6 becomes 3.6,
            // about 5.09 in total along the diagonal.
            float currentVelocity = _velocity;
            // make strafeing 60% of normal movement
            if ((ShouldTranslate || ShouldTranslateBackwards) && (ShouldTranslateLeft || ShouldTranslateRight))
            {
                currentVelocity *= .6f;
            }
            // W subtracts Forward, matching the FRONT probe at Position - Forward*20. Each
            // direction is skipped while its body probe or ground probe touches a box, so blocking
            // works per axis and the player can still slide along a wall.
            if (ShouldTranslate && wallFrontCollision == false && groundFrontCollision == false)
            {
                translation -= _model.Forward * currentVelocity;
            }
            if (ShouldTranslateBackwards && wallBackCollision == false && groundBackCollision == false)
            {
                translation += _model.Forward * currentVelocity;
            }
            if (ShouldTranslateLeft && wallLeftCollision == false && groundLeftCollision == false)
            {
                // Left and right use the world matrix axes with the same signs as the LEFT and
                // RIGHT probes in UpdatePlayerSpheres.
                translation -= _model.World.Left * currentVelocity;
            }
            if (ShouldTranslateRight && wallRightCollision == false && groundRightCollision == false)
            {
                translation -= _model.World.Right * currentVelocity;
            }

            // E turns Up a quarter turn one way and Q turns it the other way. Each needs a jump in
            // progress, a clear side and an unused switch. When both keys are held, E runs first
            // and sets _gravityChanged, so Q is ignored.
            if (ShouldAdjustGravityRight == true && wallRightCollision == false && groundRightCollision == false &&
                _isJumping == true && _gravityChanged == false)
            {
                _gravityChanged = true;
                _model.Up = GetNewUpVectorRight();
            }

            if (ShouldAdjustGravityLeft == true && wallLeftCollision == false && groundLeftCollision == false &&
                _isJumping == true && _gravityChanged == false)
            {
                _gravityChanged = true;
                _model.Up = GetNewUpVectorLeft();
            }

            // With no motion at all and no jump, force the standing clip and speed. This also
            // overrides a RUN or RUNBACKWARDS chosen above when every held direction is blocked.
            if (translation.Equals(Vector3.Zero) && !_isJumping)
            {
                _model.AnimationIndex = STAND;
                _velocity = 0.0f;
            }


            // Finally, update the model's position
            _model.Translate(translation);
        }

        /// <summary>
        /// Finds the world axis that Forward points along most and turns Up a quarter turn about
        /// it, cycling through the four axes perpendicular to it; the sign of that component sets
        /// the cycle's direction. Example: with Forward (0.9, 0, 0.3), X dominates and is positive,
        /// so Up becomes Backward (0,0,1), and a second call gives Down. The comparisons are exact.
        /// A tie between components, or an Up not among that axis's four constants, leaves Up
        /// unchanged.
        /// </summary>
        private Vector3 GetNewUpVectorRight()
        {
            Vector3 newUp = _model.Up;

            float xForward = _model.Forward.X;
            float yForward = _model.Forward.Y;
            float zForward = _model.Forward.Z;

            float absX = Math.Abs(xForward);
            float absY = Math.Abs(yForward);
            float absZ = Math.Abs(zForward);

            // Determine the relative direction the player is pointing
            if ((absX > absY) && (absX > absZ))
            {

                if (xForward > 0)
                {
                    if (newUp == Vector3.Up)
                    {
                        newUp = Vector3.Backward;
                    }
                    else if (newUp == Vector3.Backward)
                    {
                        newUp = Vector3.Down;
                    }
                    else if (newUp == Vector3.Down)
                    {
                        newUp = Vector3.Forward;
                    }
                    else if (newUp == Vector3.Forward)
                    {
                        newUp = Vector3.Up;
                    }
                }
                else
                {
                    if (newUp == Vector3.Up)
                    {
                        newUp = Vector3.Forward;
                    }
                    else if (newUp == Vector3.Forward)
                    {
                        newUp = Vector3.Down;
                    }
                    else if (newUp == Vector3.Down)
                    {
                        newUp = Vector3.Backward;
                    }
                    else if (newUp == Vector3.Backward)
                    {
                        newUp = Vector3.Up;
                    }
                }
            }
            else if ((absZ > absX) && (absZ > absY))
            {
                if (zForward > 0)
                {
                    if (newUp == Vector3.Up)
                    {
                        newUp = Vector3.Left;
                    }
                    else if (newUp == Vector3.Left)
                    {
                        newUp = Vector3.Down;
                    }
                    else if (newUp == Vector3.Down)
                    {
                        newUp = Vector3.Right;
                    }
                    else if (newUp == Vector3.Right)
                    {
                        newUp = Vector3.Up;
                    }
                }
                else
                {
                    if (newUp == Vector3.Up)
                    {
                        newUp = Vector3.Right;
                    }
                    else if (newUp == Vector3.Right)
                    {
                        newUp = Vector3.Down;
                    }
                    else if (newUp == Vector3.Down)
                    {
                        newUp = Vector3.Left;
                    }
                    else if (newUp == Vector3.Left)
                    {
                        newUp = Vector3.Up;
                    }
                }

            }
            else if ((absY > absX) && (absY > absZ))
            {
                // When Forward is steepest along Y, the cycle runs through the horizontal axes, so
                // a current Up of Up or Down matches nothing here.
                if (yForward > 0)
                {
                    if (newUp == Vector3.Forward)
                    {
                        newUp = Vector3.Left;
                    }
                    else if (newUp == Vector3.Left)
                    {
                        newUp = Vector3.Backward;
                    }
                    else if (newUp == Vector3.Backward)
                    {
                        newUp = Vector3.Right;
                    }
                    else if (newUp == Vector3.Right)
                    {
                        newUp = Vector3.Forward;
                    }
                }
                else
                {
                    if (newUp == Vector3.Backward)
                    {
                        newUp = Vector3.Left;
                    }
                    else if (newUp == Vector3.Left)
                    {
                        newUp = Vector3.Forward;
                    }
                    else if (newUp == Vector3.Forward)
                    {
                        newUp = Vector3.Right;
                    }
                    else if (newUp == Vector3.Right)
                    {
                        newUp = Vector3.Backward;
                    }
                }
            }
             
            // Writes the chosen Up and the model's Forward to the console on every call, including
            // calls made through GetNewUpVectorLeft.
            Console.WriteLine(newUp +
                    "                   modelForward " + Model.Forward.ToString());
            return newUp;

        }

        /// <summary>
        /// Negates the result of the right turn, which gives a quarter turn the other way: with
        /// Forward along +X and Up = Up, the right turn gives Backward and this gives Forward. When
        /// the right turn leaves Up unchanged, the negation flips it, for example from Up to Down.
        /// Anything not listed, Backward included, maps to Forward.
        /// </summary>
        private Vector3 GetNewUpVectorLeft()
        {
            Vector3 right = GetNewUpVectorRight();


            if (right == Vector3.Up)
            {
                return Vector3.Down;
            }
            else if (right == Vector3.Down)
            {
                return Vector3.Up;
            }
            else if (right == Vector3.Left)
            {
                return Vector3.Right;
            }
            else if (right == Vector3.Right)
            {
                return Vector3.Left;
            }
            else if (right == Vector3.Forward)
            {
                return Vector3.Backward;
            }
            else
            {
                return Vector3.Forward;
            }

        }


        /// <summary>
        /// Updates the player's bounding sphere position relative to 
        /// position.
        /// </summary>
        private void UpdatePlayerSpheres()
        {
            // Offsets follow the model's own axes, so the probes turn with it. The side, front and
            // back probes sit 20 units out, GROUND sits 33 below, the ground corner probes sit 20
            // down and 20 out, and HEAD sits 20 up and 8 along -Forward.
            Vector3 modelForward20 = _model.Forward * 20;
            Vector3 modelLeft20 = _model.World.Left * 20;
            Vector3 modelUp20 = _model.Up * 20;
            Vector3 modelUpBody = _model.Up * 20;
            // The GROUND centre 33 below, with radius 10, reaches 43 down, beyond the 37 of the
            // BIG sphere. DetectCollisions tests probes only against boxes that BIG touches, so a
            // floor registers only if it reaches BIG too.
            Vector3 modelUpGround = _model.Up * 33;
            Vector3 modelHeadOffset = modelUpBody - _model.Forward * 8;



            // set the sphere location based on position
            _boundingSpheres[(int)spheres.BIG].Center = _model.Position;
            // BIG and BODY share a centre and differ only in radius, 37 against 15.
            _boundingSpheres[(int)spheres.BODY].Center = _model.Position;
            _boundingSpheres[(int)spheres.UP].Center = _model.Position + modelUpBody;
            _boundingSpheres[(int)spheres.DOWN].Center = _model.Position - modelUp20;
            _boundingSpheres[(int)spheres.LEFT].Center = _model.Position - modelLeft20;
            _boundingSpheres[(int)spheres.RIGHT].Center = _model.Position + modelLeft20;
            // FRONT lies along -Forward, the direction W moves the model in UpdateKeyboard.
            _boundingSpheres[(int)spheres.FRONT].Center = _model.Position - modelForward20;
            _boundingSpheres[(int)spheres.BACK].Center = _model.Position + modelForward20;
            _boundingSpheres[(int)spheres.GROUND].Center = _model.Position - modelUpGround;
            // The ground corner probes sit below FRONT, BACK, LEFT and RIGHT, so an obstacle low
            // on one side blocks that direction even when the body-height probe is clear.
            _boundingSpheres[(int)spheres.GROUNDFRONT].Center = _model.Position - modelUp20 - modelForward20;
            _boundingSpheres[(int)spheres.GROUNDBACK].Center = _model.Position - modelUp20 + modelForward20;
            _boundingSpheres[(int)spheres.GROUNDLEFT].Center = _model.Position - modelUp20 - modelLeft20;
            _boundingSpheres[(int)spheres.GROUNDRIGHT].Center = _model.Position - modelUp20 + modelLeft20;
            _boundingSpheres[(int)spheres.HEAD].Center = _model.Position + modelHeadOffset;

        }

        /// <summary>
        /// Updates the mouse input.  Handles the mouse input.
        /// </summary>
        private bool UpdateMouse(MouseState newMouseState, GameTime gameTime)
        {
            // Turns the mouse's offset from the position saved at construction, not from last
            // frame, into yaw and pitch at 0.001 per pixel: 200 px to the right gives -0.2. The
            // model's Yaw and Pitch are assigned this value here, not increased by it.
            float heightFactor = .001f;

            // check mouse position horizontally and vertically
            if (newMouseState != _originalMouseState)
            {
                // Horizontal offset drives yaw and vertical offset drives pitch; moving right
                // gives a negative yaw and moving down a positive pitch.
                float xDifference = newMouseState.X - _originalMouseState.X;
                float yDifference = newMouseState.Y - _originalMouseState.Y;
                float y = -xDifference * heightFactor;
                float x = yDifference * heightFactor;


                // rotate the player

                _model.Yaw = y;
                _model.Pitch = x;
                _camera.RotateAboutY(y);
                _camera.RotateAboutX(x);

            }

            // determine has the weapon been fired

            bool fired = (newMouseState.LeftButton == ButtonState.Pressed) && (gameTime.TotalGameTime.Subtract(
                    _coolDown).TotalMilliseconds > 100);

            // Fire the weapon
            if (fired == true)
            {

                // A shot restamps _coolDown, which also restarts the cooling and overheat timers
                // in Update. This happens whenever the button fires, even if Update then refuses
                // the shot for overheat, so true is returned at most once per 100 ms while the
                // button is held.
                _coolDown = gameTime.TotalGameTime;
                _previousMouseState = newMouseState;
                return true;
            }
            else
            {
                _previousMouseState = newMouseState;
                return false;
            }
        }


        /// <summary>
        /// Shoots bullets
        /// </summary>
        private void Shoot(Vector3 position, Vector3 forward, Vector3 up)
        {
            // Takes the first dead slot and relaunches it. When all NUMBULLETS bullets are alive
            // the loop ends without firing, yet Update still adds one heat for the attempt.
            for (int i = 0; i < _bullets.Length; i++)
            {
                if (_bullets[i].IsAlive == false)
                {
                    // Set the bullets starting position
                    _bullets[i].Shooter = _playerNumber;
                    _bullets[i].Position = position;
                    _bullets[i].Forward = forward;
                    _bullets[i].Up = up;
                    // Velocity is 50 units along forward, and Position is advanced one step at
                    // once; the sphere centres below use the launch point until UpdateBullets
                    // recomputes them from Position.
                    _bullets[i].Velocity = _bullets[i].Forward * BULLETSPEED;
                    _bullets[i].Position += _bullets[i].Velocity;
                    _bullets[i].IsAlive = true;

                    _bullets[i].BoundSphere.Center = position;

                    // Six extra spheres at ±4, ±8 and ±12 along forward make a chain whose centres
                    // span 24 units; UpdateBullets tests all seven against every wall.
                    _bullets[i].BoundSphere1.Center = position + forward * 4;
                    _bullets[i].BoundSphere2.Center = position - forward * 4;
                    _bullets[i].BoundSphere3.Center = position + forward * 8;
                    _bullets[i].BoundSphere4.Center = position - forward * 8;
                    _bullets[i].BoundSphere5.Center = position + forward * 12;
                    _bullets[i].BoundSphere6.Center = position - forward * 12;
                    // The break limits each call to one bullet.
                    break;
                }
            }
        }


        /// <summary>
        /// Updates the bullets fired
        /// </summary>
        private void UpdateBullets()
        {
            // A bullet survives only while it is alive and its main sphere lies wholly inside the
            // last box, the arena bounds; touching that box's edge or leaving it kills the bullet.
            // Survivors step by -Velocity, 50 units per frame, then their seven spheres are
            // re-centred and tested against each wall.
            for (int i = 0; i < _bullets.Length; i++)
            {
                if (_bullets[i].IsAlive == true && (_mapWalls[_mapWalls.Length - 1].Contains(_bullets[i].BoundSphere)).Equals(
                            ContainmentType.Contains))
                {
                    _bullets[i].Position -= _bullets[i].Velocity;
                    _bullets[i].BoundSphere.Center = _bullets[i].Position;

                    _bullets[i].BoundSphere1.Center = _bullets[i].Position + _bullets[i].Forward * 4;
                    _bullets[i].BoundSphere2.Center = _bullets[i].Position - _bullets[i].Forward * 4;
                    _bullets[i].BoundSphere3.Center = _bullets[i].Position + _bullets[i].Forward * 8;
                    _bullets[i].BoundSphere4.Center = _bullets[i].Position - _bullets[i].Forward * 8;
                    _bullets[i].BoundSphere5.Center = _bullets[i].Position + _bullets[i].Forward * 12;
                    _bullets[i].BoundSphere6.Center = _bullets[i].Position - _bullets[i].Forward * 12;


                    // check collisions with walls, floor, roof
                    for (int c = 0; c < _mapWalls.Length - 1; c++)
                    {
                        // Any of the seven spheres merely overlapping a wall box kills the bullet.
                        // The loop carries on after a hit but can only set IsAlive to false again.
                        if (
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere1)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere2)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere3)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere4)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere5)).Equals(ContainmentType.Disjoint) ||
                        !(_mapWalls[c].Contains(_bullets[i].BoundSphere6)).Equals(ContainmentType.Disjoint)
                        )
                        {
                            // Kill the bullet

                            _bullets[i].IsAlive = false;
                        }
                    }

                }
                else
                {
                    // Slots that were already dead also reach this branch each frame; setting them
                    // false again changes nothing.
                    _bullets[i].IsAlive = false;
                }
            }
        }



        /// <summary>
        /// Detects if any collisions occured
        /// </summary>
        private List<int> DetectCollisions()
        {

            // Returns sphere indices, not walls; an index is added once for each box its sphere
            // touches, so duplicates occur. The Detected helpers only test membership, so
            // duplicates do not matter, and an empty list means no contact.
            List<int> collisionsDetected = new List<int>();
            // test for collisions with map
            for (int w = 0; w < _mapWalls.Length - 1; w++)
            {
                // Broad phase: a box runs the twelve probe tests only if the 37-unit BIG sphere
                // touches it. The loop bound skips the last box, the arena bounds.
                if (_boundingSpheres[(int)spheres.BIG].Intersects(_mapWalls[w]))
                {
                    // _mapWalls[w] is touching the big bounding sphere. Check for more accurate collisions
                    if (_boundingSpheres[(int)spheres.GROUND].Intersects(_mapWalls[w]))
                    {
                        // collision with the ground
                        collisionsDetected.Add((int)spheres.GROUND);
                    }

                    if (_boundingSpheres[(int)spheres.GROUNDFRONT].Intersects(_mapWalls[w]))
                    {
                        // collision with the front of the ground
                        collisionsDetected.Add((int)spheres.GROUNDFRONT);
                    }

                    if (_boundingSpheres[(int)spheres.GROUNDBACK].Intersects(_mapWalls[w]))
                    {
                        // collision with the back of the ground
                        collisionsDetected.Add((int)spheres.GROUNDBACK);
                    }

                    if (_boundingSpheres[(int)spheres.GROUNDRIGHT].Intersects(_mapWalls[w]))
                    {
                        // collision with the right of the ground
                        collisionsDetected.Add((int)spheres.GROUNDRIGHT);
                    }
                    if (_boundingSpheres[(int)spheres.GROUNDLEFT].Intersects(_mapWalls[w]))
                    {
                        // collision with the left of the ground
                        collisionsDetected.Add((int)spheres.GROUNDLEFT);
                    }
                    if (_boundingSpheres[(int)spheres.BODY].Intersects(_mapWalls[w]))
                    {
                        // collision with the body
                        collisionsDetected.Add((int)spheres.BODY);
                    }
                    if (_boundingSpheres[(int)spheres.UP].Intersects(_mapWalls[w]))
                    {
                        // collision with the up bounding sphere
                        collisionsDetected.Add((int)spheres.UP);
                    }
                    if (_boundingSpheres[(int)spheres.DOWN].Intersects(_mapWalls[w]))
                    {
                        // collision with the down bounding sphere
                        collisionsDetected.Add((int)spheres.DOWN);
                    }
                    if (_boundingSpheres[(int)spheres.FRONT].Intersects(_mapWalls[w]))
                    {
                        // collision with the front bounding sphere
                        collisionsDetected.Add((int)spheres.FRONT);
                    }
                    if (_boundingSpheres[(int)spheres.BACK].Intersects(_mapWalls[w]))
                    {
                        // collision with the back bounding sphere
                        collisionsDetected.Add((int)spheres.BACK);
                    }
                    if (_boundingSpheres[(int)spheres.LEFT].Intersects(_mapWalls[w]))
                    {
                        // collision with the left bounding sphere
                        collisionsDetected.Add((int)spheres.LEFT);
                    }
                    if (_boundingSpheres[(int)spheres.RIGHT].Intersects(_mapWalls[w]))
                    {
                        // collision with the right bounding sphere
                        collisionsDetected.Add((int)spheres.RIGHT);
                    }


                }

            }
            return collisionsDetected;

        }

        /// <summary>
        /// Returns true if the Ground was touched else returns false.
        /// </summary>
        private bool GroundDetected(List<int> collisions)
        {
            // This helper and each one after it is a membership test equal to collisions.Contains
            // on one index. The empty-list check is only a shortcut, because the loop would return
            // false anyway.
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // Ground contact zeroes vertical speed, re-arms the gravity switch and, once
                    // 0.25 s have passed, ends a jump.
                    if (collision == (int)spheres.GROUND)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Returns true if the left wall was touched else returns false.
        /// </summary>
        private bool WallLeftDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A LEFT contact blocks A movement and the Q gravity switch.
                    if (collision == (int)spheres.LEFT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the right wall was touched else returns false.
        /// </summary>
        private bool WallRightDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A RIGHT contact blocks D movement and the E gravity switch.
                    if (collision == (int)spheres.RIGHT)
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Returns true if the front wall was touched else returns false.
        /// </summary>
        private bool WallFrontDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A FRONT contact blocks W movement.
                    if (collision == (int)spheres.FRONT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the back wall was touched else returns false.
        /// </summary>
        private bool WallBackDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A BACK contact blocks S movement.
                    if (collision == (int)spheres.BACK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the up wall was touched else returns false.
        /// </summary>
        private bool WallUpDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // An UP contact blocks starting a jump, cancels upward speed and postpones
                    // landing.
                    if (collision == (int)spheres.UP)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the down wall was touched else returns false.
        /// </summary>
        private bool WallDownDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    if (collision == (int)spheres.DOWN)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the body wall was touched else returns false.
        /// </summary>
        private bool WallBodyDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    if (collision == (int)spheres.BODY)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Returns true if the ground front wall was touched else returns false.
        /// </summary>
        private bool GroundFrontDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A GROUNDFRONT contact blocks W movement, like FRONT.
                    if (collision == (int)spheres.GROUNDFRONT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the ground left wall was touched else returns false.
        /// </summary>
        private bool GroundLeftDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A GROUNDLEFT contact blocks A movement and the Q switch, like LEFT.
                    if (collision == (int)spheres.GROUNDLEFT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the ground right wall was touched else returns false.
        /// </summary>
        private bool GroundRightDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A GROUNDRIGHT contact blocks D movement and the E switch, like RIGHT.
                    if (collision == (int)spheres.GROUNDRIGHT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true if the ground back wall was touched else returns false.
        /// </summary>
        private bool GroundBackDetected(List<int> collisions)
        {
            if (collisions.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (int collision in collisions)
                {
                    // A GROUNDBACK contact blocks S movement, like BACK.
                    if (collision == (int)spheres.GROUNDBACK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

      


        /// <summary>
        /// Updates the Model.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState newKeyboardState, MouseState newMouseState)
        {
            // Player is dead
            if (_health == 0)
            {
                // On the first frame at 0 health, DIE is set and played from a stopped state.
                // After that the model keeps updating for 1300 ms from LastPlayCommand, then
                // IsAlive turns false. While dead, no input, camera, heat or bullet updates run,
                // so this player's bullets stop advancing.
                if (_model.AnimationIndex != DIE)
                {
                    _model.AnimationIndex = DIE;
                    _model.PlaybackStatus = false;
                    _model.Play(gameTime);
                    _model.Update(gameTime);
                }
                else
                {
                    if ((gameTime.TotalGameTime.Subtract(
                            _model.LastPlayCommand).TotalMilliseconds) < 1300)
                    {
                        _model.Update(gameTime);
                    }
                    else
                    {
                        _isAlive = false;
                    }
                }
            }
            else
            {

                // Update the user input of the model
                UpdateKeyboard(gameTime, newKeyboardState);

                // Update bounding sphere positions
                UpdatePlayerSpheres();

                //Update the model's status
                _model.Update(gameTime);

                // Update the camera using the User's input
                bool fired = UpdateMouse(newMouseState, gameTime);

                //Update the model's World matrix



                _model.CalculateWorld();
                // Input runs before UpdatePlayerSpheres, so collision checks use last frame's
                // probes, while CalculateWorld runs after input so the camera uses this frame's
                // position and angles. The view adds the camera's pitch to the model's world
                // matrix, so shots follow the camera's tilt as well as the body's facing.
                Matrix viewMatrix = Matrix.CreateFromYawPitchRoll(0, _camera.Pitch, 0) * _model.World;
                // sets the camera position a set distance above and in front of the player
                Vector3 upOffSet = _model.Up * 22;
                // The camera sits 22 units along Up and 20 along -Forward, the direction W moves,
                // which puts it above and ahead of the model's origin.
                Vector3 forwardOffSet = _model.Forward * -20;

                _camera.Position = _model.Position + upOffSet + forwardOffSet;
                _camera.Forward = _camera.Position - viewMatrix.Forward;
                // The camera's Up is copied from the model every frame, including after a gravity
                // switch.
                _camera.Up = _model.Up;

                // Shoot if the player has fired their weapon
                if (fired && _weaponState < OVERHEAT)
                {
                    // Fires from the camera position along the pitched view and adds one heat per
                    // attempt. At OVERHEAT no bullet is made, but UpdateMouse still restamps
                    // _coolDown when the button fires.
                    Shoot(_camera.Position, viewMatrix.Forward,
                        _camera.Up);
                    _weaponState++;
                }

                // Cooling removes one heat for every 300 ms since the last shot or cooling step,
                // and because firing restamps that same timer, heat falls only after a 300 ms
                // pause. Example: stopping after 20 shots brings heat to 0 after about 6 s. At 0
                // this still subtracts, and the clamp below undoes the -1.
                if (gameTime.TotalGameTime.Subtract(_coolDown).TotalMilliseconds > 300 && _weaponState < OVERHEAT)
                {
                    _weaponState--;
                    _coolDown = gameTime.TotalGameTime;

                }
                else if (_weaponState == OVERHEAT && gameTime.TotalGameTime.Subtract(
                    _coolDown).TotalSeconds > OVERHEATWAIT)
                {
                    // At exactly OVERHEAT, firing and normal cooling both stop. Once OVERHEATWAIT,
                    // 4 s, passes without a restamp, heat drops to 5 rather than 0. Holding the
                    // button keeps restamping the timer in UpdateMouse, which postpones this.
                    _weaponState = 5;
                    _coolDown = gameTime.TotalGameTime;
                }
                // Keeps heat within 0..OVERHEAT, undoing a decrement below zero or an out-of-range
                // value written through WeaponState.
                _weaponState = MathHelper.Clamp(_weaponState, 0, OVERHEAT);

                // Bullets move after the shot, so a new bullet takes its first UpdateBullets step
                // in the frame it was fired.
                UpdateBullets();
            }
        }
    }

}
