/*
 * Exercises two coin flows through the client's UI. First, buying a chip pack from the store,
 * where the StandInBilling flag decides whether billing reports payment and the server credits
 * only a paid purchase. Second, the buy-in dialog, whose keypad amount is raised to a minimum and
 * moved into the seat.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Program.Tests
{
    public class StoreTests : GameTest
    {
        const string Box = "UIRoot/UIMessageBoxPage/";

        public override void Dispose()
        {
            // Resets billing to unpaid so a paid purchase cannot carry into the next test.
            StandInBilling.Paid = false;
            base.Dispose();
        }

        [Fact]
        public void AChipPackIsUnpaidUnlessBillingSaysPaidAndThenTheServerCreditsIt()
        {
            var account = LogInNewAccount(1000);
            UnityPlayer.Click("UIRoot/UILobby/mStoreButton");
            UnityPlayer.Step(0.1f);
            const string Pack = "UIRoot/UIStorePage/m_ProductContent/m_ProductItemPrefab(Clone)#0/";
            Assert.Equal("100,000", TextAt(Pack + "mAmountText"));

            UnityPlayer.Click(Pack + "mBuyButton");
            Assert.Equal("Do you want to buy 100,000 chips ?", TextAt(Box + "mContentText"));
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            // With billing unpaid, the purchase fails and the balance stays at 1,000.
            Assert.Equal("Purchase Failed", TextAt(Box + "mTitleText"));
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal(1000, Server.CoinOf(account));

            StandInBilling.Paid = true;
            UnityPlayer.Click(Pack + "mBuyButton");
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            // A paid purchase is credited by the server: 1,000 + 100,000 = 101,000.
            StepUntil(() => TextAt(Box + "mContentText") == "Purchase 100,000 success.");
            Assert.Equal(101000, Server.CoinOf(account));
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            // The lobby shows the new balance only after the success box is closed.
            Assert.Equal("101,000", TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText"));
        }

        [Fact]
        public void BuyInPicksAnAmountWithTheKeypadRaisesItToTheMinimumAndSitsDownWithIt()
        {
            var account = LogInNewAccount(5000);
            const string Page = "UIRoot/UITakeCoinPage/";
            // Opens the buy-in page directly for a sit-down with a 5,000 balance, without entering
            // a table.
            UIManager.OpenUI(UIManager.TakeCoinUI, false).GetComponent<UITakeCoinPage>()
                .OpenTakeCoinPage(5000, 1000, 4000, "4", "101", UITakeCoinPage.OPENTYPE_SITDOWN, 2);
            UnityPlayer.Step(0.1f);
            // Each entry reopens the keypad, taps the digits in order and confirms.
            void KeyIn(params string[] digits)
            {
                UnityPlayer.Click(Page + "mShowInputBtn");
                foreach (var d in digits) UnityPlayer.Click(Page + "mInputNumPage/mNumberButton/" + d);
                UnityPlayer.Click(Page + "mInputNumPage/mOkBtn");
            }
            KeyIn("5", "0", "0");
            // Keying 500 shows 1,000 because the amount is raised to the page's minimum.
            Assert.Equal("1,000", TextAt(Page + "mTakeMoneyText"));
            KeyIn("2", "5", "0", "0");
            Assert.Equal("2,500", TextAt(Page + "mTakeMoneyText"));

            UnityPlayer.Click(Page + "mBuyBtn");
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText") == "2,500");
            // Sitting down takes the 2,500 chosen from the 5,000 balance and leaves 2,500, and the
            // page closes.
            Assert.Equal(2500, Server.CoinOf(account));
            Assert.Null(UnityPlayer.Find("UIRoot/UITakeCoinPage"));
        }
    }
}
