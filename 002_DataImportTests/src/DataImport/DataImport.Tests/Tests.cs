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
        string _jsonData;

        [TestInitialize]
        public void Setup()
        {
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
            "			\"text\": \"Lick your elbow\"" +
            "			\"text2\": \"\"," +
            "			\"followup\": \"\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 2," +
            "			\"text\": \"Have a nice stretch\"" +
            "			\"text2\": \"\"," +
            "			\"followup\": \"\"" +
            "		}," +
            "		{" +
            "			\"activityType\": 4," +
            "			\"text\": \"What is 42 - 3?\"," +
            "			\"text2\": \"\"," +
            "			\"followup\": \"39\"" +
            "		}," +
            "	]}";
                
        }

        #region Test Method Setup

        [TestMethod]
        public void CanLoadFile()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);
            Assert.IsNotNull(result);
            Assert.AreEqual(5, result.activities.Count);
        }

        [TestMethod]
        public void GetLongestText()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);
            Assert.Inconclusive("Longest text value is \r\n\"" + result.GetLongestText() + "\"");
        }

        #endregion

        [TestMethod]
        public void GetsRandomNextActivity()
        {
            ContentFile result = JsonImport.Import<ContentFile>(_jsonData);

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

            for ( int i = 0; i < result.activities.Count * 10; i++ )
            {
                Activity nextActivity = result.GetNextActivity();
                Assert.IsNotNull( nextActivity );
            }
        }
    }
}
