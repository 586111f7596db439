using System;
using UnityEngine;

namespace garlavio
{

    public class WeightsFloatRandom
    {

        private readonly float[] thresholds;

        /// <summary>
        /// Constructor for 
        /// </summary>
        /// <param name="weights">Example: 20, 40, 10, 30</param>
        public WeightsFloatRandom(params float[] weights)
        {
            // Stores running totals: weights 20, 40, 10, 30 give thresholds 20, 60, 70, 100. An
            // empty weight list throws, since weights[0] is always read.
            thresholds = new float[weights.Length];

            //*** Init thresholds
            thresholds[0] = weights[0];
            for (int i = 1; i < weights.Length; i++)
                thresholds[i] = thresholds[i - 1] + weights[i];
        }


        /// <summary>
        /// Random and return index
        /// </summary>
        /// <returns></returns>
        public int Random()
        {
            // Draws a value up to the last running total and returns the first index whose total
            // exceeds it; with totals 20, 60, 70, 100 a draw of 65 gives index 2. The float draw
            // can equal the total, which gives the last index.
            float ran = UnityEngine.Random.Range(0, thresholds[thresholds.Length - 1]);
            for (int i = 0; i < thresholds.Length; i++)
                if (ran < thresholds[i] || i == thresholds.Length - 1)
                    return i;

            throw new Exception("WeightsRandom could not found res " + ran);
        }
    }


    //*if you need random integer instead float, use WeightsIntRandom
    public class WeightsIntRandom
    {

        private readonly int[] thresholds;

        /// <summary>
        /// Constructor for 
        /// </summary>
        /// <param name="weights">Example: 20, 40, 10, 30</param>
        public WeightsIntRandom(params int[] weights)
        {
            // Same running totals as the float version: 20, 40, 10, 30 give 20, 60, 70, 100.
            thresholds = new int[weights.Length];

            //*** Init thresholds
            thresholds[0] = weights[0];
            for (int i = 1; i < weights.Length; i++)
                thresholds[i] = thresholds[i - 1] + weights[i];
        }


        /// <summary>
        /// Random and return index
        /// </summary>
        /// <returns></returns>
        public int Random()
        {
            // The int overload of Range excludes the maximum, so ran lies in 0 to total - 1 and
            // index i is picked with probability weights[i] / total.
            int ran = UnityEngine.Random.Range(0, thresholds[thresholds.Length - 1]);
            for (int i = 0; i < thresholds.Length; i++)
                if (ran < thresholds[i])
                    return i;

            throw new Exception("WeightsRandom could not found res " + ran);
        }
    }
}
