/*
 * Carries remaining durations of status conditions, plus per-key skill restriction times whose
 * largest value is computed on demand.
 */
using UnityEngine;

namespace FieldPlayerControllerInfo
{
    public struct ConditionInfo
    {
        public float stun_restTime;
        public float poison_restTime;
        public float sleep_restTime;
        public float silence_restTime;
        public float sick_restTime;
        public float resistcond_restTime;
		public CompactDictionary<int, float> restrictSkill;
        public float antiHeal_restTime;

		/// <summary>
		/// Yields 0 when restrictSkill is null or empty, and never less than 0 because the scan
		/// starts from 0.
		/// </summary>
		public float longest_restrict_skill_rest_time
		{
			get
			{
				if(restrictSkill == null){
					return 0;
				}
				float longest = 0;
				foreach(float t in restrictSkill.Values){
					if(longest < t)longest = t;
				}
				return longest;
			}
		}
    }
}
