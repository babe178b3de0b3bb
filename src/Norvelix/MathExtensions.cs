using System;

namespace Norvelix
{
    public static class MathExtensions
    {
        /// <summary>
        /// A fresh generator with its own seed, so generators made together don't repeat each other.
        /// </summary>
        public static Random GetRandom()
        {
            return new Random();
        }
    }
}
