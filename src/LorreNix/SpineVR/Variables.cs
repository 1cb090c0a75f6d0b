/*
 * Holds scene-wide settings (the user's height, kept between 0 and 2.5, and a session duration) in
 * one lazily created shared instance.
 */
using UnityEngine;

namespace LorreNix.SpineVR
{
    /// <summary>
    /// Variables shared global throughout the scene
    /// </summary>
    public class Variables
    {
        private static Variables instance;
        private float userHeight = 1.7f;
        private int sessionDuration;

        /// <summary>
        /// This class is a singleton and should be accessed throughout the program via <see cref="Instance"/>
        /// </summary>
        public static Variables Instance
        {
            get
            {
                // The first read creates the instance with a height of 1.7; assigning null through
                // the setter makes the next read create a fresh one with defaults.
                if (instance == null)
                {
                    instance = new Variables();
                }

                return instance;
            }

            set
            {
                instance = value;
            }
        }

        public float UserHeight
        {
            get
            {
                return this.userHeight;
            }
            set
            {
                this.userHeight = value;
                // The value is stored first, then clamped: setting 3.1 keeps 2.5, setting -0.4
                // keeps 0.
                if (this.userHeight < 0)
                {
                    this.userHeight = 0;
                }
                else if (this.userHeight > 2.5)
                {
                    this.userHeight = 2.5f;
                }
            }
        }
        public int SessionDuration
        {
            get
            {
                return sessionDuration;
            }

            set
            {
                // Stored as given, with no range check, unlike UserHeight.
                sessionDuration = value;
            }
        }
    }
}
