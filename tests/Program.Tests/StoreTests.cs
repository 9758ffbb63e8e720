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
            Assert.Equal("Purchase Failed", TextAt(Box + "mTitleText"));
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal(1000, Server.CoinOf(account));

            StandInBilling.Paid = true;
            UnityPlayer.Click(Pack + "mBuyButton");
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            StepUntil(() => TextAt(Box + "mContentText") == "Purchase 100,000 success.");
            Assert.Equal(101000, Server.CoinOf(account));
            UnityPlayer.Click(Box + "mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal("101,000", TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText"));
        }
    }
}
