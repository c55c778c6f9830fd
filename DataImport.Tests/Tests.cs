/*
 * Unit tests that parse a fixed JSON sample of five activities into a ContentFile and check its
 * queries: loading, longest text, random draws without repeats, draws continuing after every
 * activity is used, break placement, longest and shortest activity of a type, and picking
 * activities with and without a followup. Setup rebuilds the JSON before each test. Tests that
 * need a controlled mix of types and text lengths build a ContentFile with the Content helper
 * instead of parsing JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;

namespace DataImport.Tests
{
    [TestClass]
    public class Tests
    {
        /// <summary>
        /// Sample JSON text, reassigned by Setup before every test method runs.
        /// </summary>
        string _jsonData;

        [TestInitialize]
        public void Setup()
        {
            // Each activity's activityType is one of the numbers listed under activityTypes;
            // CanLoadFile expects 1 to become ActivityType.AvB.
            _jsonData = 
            "{" +
            "	\"activityTypes\": {" +
            "		\"featsOfStrength\": 0," +
            "		\"avb\": 1," +
            "		\"break\": 2," +
            "		\"trivia\": 3," +
            "		\"basicMath\": 4" +
            "	}," +
            "	\"activities\": [" +
            "		{" +
            "			\"activityType\": 1," +
            "			\"text\": \"Gif\"," +
            "			\"text2\": \"Jif\"," +
            "			\"followup\": \"Sorry, you're all wrong!\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 3," +
            "			\"text\": \"Who is the author of the Game of Thrones series?\"," +
            "			\"text2\": \"\"," +
            "			\"followup\": \"George R. R. Martin\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 0," +
            "			\"text\": \"Lick your elbow\"," +
            "			\"text2\": \"\"," +
            "			\"followup\": \"\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 2," +
            "			\"text\": \"Have a nice stretch\"," +
            "			\"text2\": \"\"," +
            "			\"followup\": \"\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 4," +
            "			\"text\": \"What is 42 - 3?\"," +
            "			\"text2\": \"\"," +
            "			\"followup\": \"39\"" +
            "		}" +
            "	]}";
                
        }

        #region Test Method Setup

        [TestMethod]
        public void CanLoadFile()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);
            Assert.IsNotNull(result);
            // Index 0 is expected to be the first JSON entry, so the list keeps file order.
            Assert.AreEqual(5, result.activities.Count);
            Assert.AreEqual(ActivityType.AvB, result.activities[0].activityType);
            Assert.AreEqual("Jif", result.activities[0].text2);
        }

        [TestMethod]
        public void GetLongestText()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);
            // Only text fields are compared: this question has 48 characters, more than any other
            // text, while longer followups are ignored.
            Assert.AreEqual("Who is the author of the Game of Thrones series?", result.GetLongestText());
        }

        #endregion

        [TestMethod]
        public void GetsRandomNextActivity()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);

            // A draw that repeats an earlier one within the first Count draws fails the test.
            HashSet<Activity> activitiesGotten = new HashSet<Activity>();

            for ( int i = 0; i < result.activities.Count; i++ )
            {
                Activity nextActivity = result.GetNextActivity();

                if ( activitiesGotten.Contains( nextActivity ) )
                    Assert.Fail( "Got the same activity more than once" );
                
                activitiesGotten.Add( nextActivity );
            }
        }

        [TestMethod]
        public void GetsRandomNextActivity_AndRefreshesAfterUsingEverything()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);

            // Fifty draws, ten times the five activities, so the draws run well past the point
            // where every activity has been used once.
            for ( int i = 0; i < result.activities.Count * 10; i++ )
            {
                Activity nextActivity = result.GetNextActivity();
                Assert.IsNotNull( nextActivity );
            }
        }

        [TestMethod]
        public void GetNextActivity_NeverStartsWithOrRepeatsABreak()
        {
            ContentFile content = Content(ActivityType.Break, ActivityType.Break, ActivityType.Trivia);
            // Starting last at Break makes a Break on the very first draw fail as well.
            var last = ActivityType.Break;
            for (int i = 0; i < 12; i++)
            {
                var type = content.GetNextActivity().activityType;
                Assert.IsFalse(last == ActivityType.Break && type == ActivityType.Break, "draw " + i);
                last = type;
            }
        }

        [TestMethod]
        public void GetsLongestAndShortestActivityOfAType()
        {
            ContentFile content = Content(ActivityType.Trivia, ActivityType.Trivia, ActivityType.AvB);
            // Content gives texts of 1, 2 and 3 letters, so the 2-letter Trivia is longest and the
            // 1-letter one shortest; the 3-letter AvB is excluded by type. AreSame checks that the
            // same objects are returned.
            Assert.AreSame(content.activities[1], content.GetLongestActivityByType(ActivityType.Trivia));
            Assert.AreSame(content.activities[0], content.GetShortestActivityByType(ActivityType.Trivia));
        }

        [TestMethod]
        public void GetsActivityWithAndWithoutFollowup_OrThrows()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);
            Assert.AreEqual("Sorry, you're all wrong!", result.GetActivityWithFollowup().followup);
            Assert.AreEqual("Lick your elbow", result.GetActivityWithoutFollowup().text);

            // No types gives an empty activity list, where both lookups must throw exactly
            // Exception, not a subclass.
            ContentFile none = Content();
            Assert.ThrowsExactly<Exception>(() => none.GetActivityWithFollowup());
            Assert.ThrowsExactly<Exception>(() => none.GetActivityWithoutFollowup());
        }

        // Activity i has a text of i + 1 letters and no followup.
        private static ContentFile Content(params ActivityType[] types)
        {
            // Text lengths rise strictly with the index, so length alone tells activities apart;
            // followup is never set.
            return new ContentFile
            {
                activities = types.Select((type, i) => new Activity { activityType = type, text = new string('x', i + 1) }).ToList()
            };
        }
    }
}
