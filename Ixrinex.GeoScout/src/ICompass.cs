using System;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Interface to represent compasses available to the application.
    /// </summary>
    public interface ICompass
    {
        /// <summary>
        /// Gets the Angle.
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// Gets the IsValid.
        /// </summary>
        Boolean IsValid { get; }

        /// <summary>
        /// Start the compass.
        /// </summary>
        void Start();

        /// <summary>
        /// Stop the compass.
        /// </summary>
        void Stop();

        /// <summary>
        /// Reset the compass (equivalent to a call to Stop followed by a call to Start).
        /// </summary>
        void Reset();
    }
}
