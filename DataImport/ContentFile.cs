/*
 * Hands out activities in random order without repeats, and finds longest, shortest or
 * followup-bearing entries by scanning the raw list. On first use, activities are grouped by type,
 * and each type gets a pool of its unused positions. GetNextActivity draws a random type, then a
 * random unused entry of that type, and removes that entry from the pool. If no valid type turns
 * up within 100 draws, every pool is rebuilt. The activities field must be set before the first
 * selection.
 */
using System;
using System.Collections.Generic;

namespace DataImport
{
    public class ContentFile
    {
        //Properties
        private Random _rand = new Random();
        public List<Activity> activities;

        /// <summary>
        /// Starts as Break so the very first draw cannot be Break, because a Break may not follow a
        /// Break.
        /// </summary>
        private ActivityType _lastActivityType = ActivityType.Break;

        //Private lists
        private Dictionary<ActivityType, List<int>> _unselectedActivities;

        /// <summary>
        /// For each type, holds the positions in TypedActivities not yet handed out since the last
        /// rebuild.
        /// </summary>
        private Dictionary<ActivityType, List<int>> UnselectedActivities
        {
            get
            {
                if (_unselectedActivities == null)
                {
                    Initialize();
                }
                return _unselectedActivities;
            }
        }

        private Dictionary<ActivityType, List<Activity>> _typedActivities;

        private Dictionary<ActivityType, List<Activity>> TypedActivities
        {
            get
            {
                if (_typedActivities == null)
                {
                    Initialize();
                }
                return _typedActivities;
            }
        }

        //Functions
        private void Initialize()
        {
            // Recreating both dictionaries resets every pool, so all activities become selectable
            // again.
            _typedActivities = new Dictionary<ActivityType, List<Activity>>();
            _unselectedActivities = new Dictionary<ActivityType, List<int>>();
            foreach (ActivityType type in Enum.GetValues(typeof(ActivityType)))
            {
                _typedActivities.Add(type, new List<Activity>());
                _unselectedActivities.Add(type, new List<int>());
            }

            foreach (var activity in activities)
            {
                _typedActivities[activity.activityType].Add(activity);
                // The index is the activity's position within its type's list; for example, the
                // third Trivia entry gets 2.
                var index = _typedActivities[activity.activityType].Count - 1;
                _unselectedActivities[activity.activityType].Add(index);
            }
        }

        public Activity GetNextActivity()
        {
            var typeCount = UnselectedActivities.Count;
            ActivityType type;
            var unusable = false;
            var tries = 0;
            do
            {
                // The cast relies on the enum values running from 0 to typeCount - 1, which holds
                // for the five declared members.
                type = (ActivityType)_rand.Next(typeCount);
                tries++;
                unusable = (_lastActivityType == ActivityType.Break && type == ActivityType.Break)
                           || UnselectedActivities[type].Count == 0;
            } while (unusable && tries < 100);

            // After 100 rejected draws, every pool is refilled and selection starts over, even if
            // some unused entry remained.
            if (tries >= 100)
            {
                Initialize();
                return GetNextActivity();
            }
            return GetNextActivity(type);
        }

        private Activity GetNextActivity(ActivityType type)
        {
            _lastActivityType = type;
            // The random slot picks a stored position; that position, not the slot, indexes
            // TypedActivities. Removing it means the activity is not returned again before the
            // next rebuild.
            var selectionIndex = _rand.Next(UnselectedActivities[type].Count);
            var activityIndex = UnselectedActivities[type][selectionIndex];
            var activity = TypedActivities[type][activityIndex];
            UnselectedActivities[type].Remove(activityIndex);
            return activity;
        }

        public Activity GetLongestActivityByType(ActivityType type)
        {
            var length = 0;
            Activity longest = null;
            foreach (var activity in activities)
            {
                // Strict greater-than keeps the first of equally long texts; returns null if no
                // activity of this type has non-empty text.
                if (activity.activityType == type && activity.text.Length > length)
                {
                    length = activity.text.Length;
                    longest = activity;
                }
            }
            return longest;
        }

        public string GetLongestText()
        {
            // Returns the empty string for an empty list; ties keep the earliest text.
            var longest = "";
            foreach (var activity in activities)
            {
                if (activity.text.Length > longest.Length)
                {
                    longest = activity.text;
                }
            }
            return longest;
        }

        public Activity GetShortestActivityByType(ActivityType type)
        {
            // Only texts shorter than 1000 characters can be chosen; returns null if the type has
            // none.
            var length = 1000;
            Activity shortest = null;
            foreach (var activity in activities)
            {
                if (activity.activityType == type && activity.text.Length < length)
                {
                    length = activity.text.Length;
                    shortest = activity;
                }
            }
            return shortest;
        }

        public Activity GetActivityWithFollowup()
        {
            // Returns the first match in list order and throws if no activity has a non-empty
            // followup.
            foreach (var activity in activities)
            {
                if (!string.IsNullOrEmpty(activity.followup))
                {
                    return activity;
                }
            }
            throw new Exception("No activity found that had a followup value");
        }
        
        public Activity GetActivityWithoutFollowup()
        {
            foreach (var activity in activities)
            {
                if (string.IsNullOrEmpty(activity.followup))
                {
                    return activity;
                }
            }
            throw new Exception("No activity found that didn't have a followup value");
        }
    }
}
