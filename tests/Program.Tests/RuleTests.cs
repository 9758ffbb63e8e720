/*
 * Opens the game 8 and game 10 rule pages directly through the UI manager, checks one line of text
 * on each, and closes each page with its own close button.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class RuleTests : GameTest
    {
        [Fact]
        public void Game8AndGame10RulePagesOpenAndCloseThemselves()
        {
            UIManager.OpenUI(UIManager.Game8RuleUI, false);
            UnityPlayer.Step(0.1f);
            Assert.Equal("Bet on the dice before the cup opens: the winning spots pay 1,1 or more.", TextAt("UIRoot/UIGame8Rule/text1"));
            UnityPlayer.Click("UIRoot/UIGame8Rule/close");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame8Rule"));

            UIManager.OpenUI(UIManager.Game10RuleUI, false);
            UnityPlayer.Step(0.1f);
            Assert.Equal("Three dice are shaken; each die showing your face pays 1,1.", TextAt("UIRoot/UIGame10Rule/title2"));
            // Game 10's page closes with close_v. Each open and close gets a 0.1-second step
            // before its check.
            UnityPlayer.Click("UIRoot/UIGame10Rule/close_v");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame10Rule"));
        }
    }
}
