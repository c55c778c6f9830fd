/*
 * Defines the kinds of activity and the plain record holding an activity's texts and type.
 */
namespace DataImport
{
    public enum ActivityType
    {
        FeatsOfStrength,
        AvB,
        Break,
        Trivia,
        BasicMath
    }

    public class Activity
    {
        public ActivityType activityType;
        public string text;
        public string text2;
        public string followup;
    }
}
