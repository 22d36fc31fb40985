/*
 * Checks that StatisticsTranslator turns an analytics event into an item with a Name and key/value
 * Parameters. Keys come from the event's own parameter names, or fall back to the property name
 * when none is given. An event marked disabled gives null.
 */
namespace Launcher.Tests
{
    using System.Linq;
    using Launcher.Statistics;
    using Launcher.Statistics.Events;
    using Xunit;

    public class StatisticsTranslatorTests
    {
        [Fact]
        public void TurnsAnEventIntoANamedItemWithItsParameters()
        {
            var item = new StatisticsTranslator().Translate(new LauncherNewsPostOpened
            {
                PostId = "12",
                PostTitle = "Update 2.1",
                PostType = "sitrep",
                LauncherVersion = 105
            });

            Assert.Equal("launcherPostOpened", item.Name);
            // Building a dictionary from Parameters lets each key be looked up directly, and would
            // throw if the translator gave the same key twice.
            var parameters = item.Parameters.ToDictionary(t => t.Key, t => t.Value);
            Assert.Equal("12", parameters["id_post"]);
            Assert.Equal("Update 2.1", parameters["text_post_title"]);
            Assert.Equal("sitrep", parameters["text_post_type"]);
            // The version stays a number: 105 is compared as an int, not as the string "105".
            Assert.Equal(105, parameters["num_version_launcher"]);
        }

        /// <summary>
        /// This event has no attribute on the class or on its property, so the translated key is
        /// just "Flag".
        /// </summary>
        private class SomeUnnamedEvent : AnalyticsEventBase
        {
            public bool Flag { get; set; }
        }

        /// <summary>
        /// IsEnabled = false makes Translate return null instead of an item.
        /// </summary>
        [Event(IsEnabled = false)]
        private class SwitchedOffEvent : AnalyticsEventBase
        {
        }

        [Fact]
        public void KeepsThePropertyNameOfAParameterWithoutAttributeAndDropsDisabledEvents()
        {
            var item = new StatisticsTranslator().Translate(new SomeUnnamedEvent { Flag = true });

            Assert.Equal(true, item.Parameters.Single(t => t.Key == "Flag").Value);
            Assert.Null(new StatisticsTranslator().Translate(new SwitchedOffEvent()));
        }
    }
}
