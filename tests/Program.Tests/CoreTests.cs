/*
 * Unit checks for shared client pieces, run in the player harness. Coroutines are started on
 * v.Coroutiner and advanced by UnityPlayer.Step. CoroutineWrapper turns a routine's yielded result
 * or thrown exception into a single callback. PokerCardHelper and CardTypeJudgeLogic map card
 * codes to sprites, ranks and hand names. The Lottery/Digit prefab rolls its digits. Game time
 * moves only inside UnityPlayer.Step, so an assertion made before any step sees only what ran
 * synchronously when the routine started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class CoroutinerTests : PlayerTest
    {
        [Fact]
        public void RoutineRunsAcrossFramesOnTheGlobalHostUntilStopped()
        {
            var ticks = new List<float>();
            // Tick never ends on its own: it records the game time, then waits a second, so only
            // StopCoroutine can end it.
            IEnumerator Tick()
            {
                while (true)
                {
                    ticks.Add(Time.time);
                    yield return new WaitForSeconds(1f);
                }
            }
            // The enumerator is kept because StopCoroutine(IEnumerator) stops the routine started
            // with that same instance; a fresh Tick() would match nothing.
            var routine = Tick();
            v.Coroutiner.StartCoroutine(routine);
            // The first pass up to the first yield runs inside StartCoroutine, so one tick exists
            // before any frame is stepped.
            Assert.Single(ticks);
            UnityPlayer.Step(2.5f);
            // Over 2.5 s the one-second waits end at about 1 s and 2 s, adding two ticks to the
            // first, three in all.
            Assert.Equal(3, ticks.Count);
            // The upper bound leaves room for a wait that ends on the first frame after a full
            // second.
            Assert.InRange(ticks[1] - ticks[0], 1f, 1.1f);

            v.Coroutiner.StopCoroutine(routine);
            // Two more seconds would add two ticks if the routine were still running.
            UnityPlayer.Step(2f);
            Assert.Equal(3, ticks.Count);
        }

        [Fact]
        public void WrapperHandsBackTheResultOrTheError()
        {
            IEnumerator Load()
            {
                yield return null;
                // strErrMsg is asserted null below, so the throw after this yield must never reach
                // the callback.
                yield return new CoroutineWrapper<int>.CoroutineResult { result = 42 };
                throw new Exception("never reached");
            }
            IEnumerator Fail()
            {
                yield return null;
                throw new InvalidOperationException("disk gone");
            }
            CoroutineWrapper<int>.CoroutineResult loaded = null, failed = null;
            v.Coroutiner.StartCoroutine(CoroutineWrapper<int>.wrapperCoroutine(Load(), r => loaded = r));
            v.Coroutiner.StartCoroutine(CoroutineWrapper<int>.wrapperCoroutine(Fail(), r => failed = r));
            // Both routines first yield null, so neither callback has run before a frame is
            // stepped.
            Assert.Null(loaded);
            UnityPlayer.Step(0.2f);
            Assert.Equal(42, loaded.result);
            Assert.Null(loaded.strErrMsg);
            // The exception's Message arrives as strErrMsg in the result handed to the callback.
            Assert.Equal("disk gone", failed.strErrMsg);
        }
    }

    public class CardTests : PlayerTest
    {
        [Fact]
        public void PokerCardCodesGiveAssetNamesRankAndSuit()
        {
            Assert.Equal("1_square", PokerCardHelper.GetSPTextureByType(1).name);
            Assert.Equal("1_red", PokerCardHelper.GetSPTextureByType(17).name);
            Assert.Equal("13_blossom", PokerCardHelper.GetSPTextureByType(45).name);
            Assert.Equal("13_black", PokerCardHelper.GetSPTextureByType(61).name);
            Assert.Equal("A", PokerCardHelper.GetValueByType(33));
            Assert.Equal("10", PokerCardHelper.GetValueByType(26));
            Assert.Equal("J", PokerCardHelper.GetValueByType(59));
            Assert.Equal("K", PokerCardHelper.GetValueByType(13));
            Assert.Equal("tips_sign_flush4", PokerCardHelper.GetSPColor(40).name);
            // Each code listed here gives nothing from all four lookups: null sprites and an empty
            // value string.
            foreach (var outside in new[] { 0, 14, 16, 30, 32, 46, 48, 62 })
            {
                Assert.Null(PokerCardHelper.GetSPTextureByType(outside));
                Assert.Null(PokerCardHelper.GetSpriteSmall(outside));
                Assert.Equal("", PokerCardHelper.GetValueByType(outside));
                Assert.Null(PokerCardHelper.GetSPColor(outside));
            }
        }

        [Fact]
        public void FourDominoesAreClassifiedInOrderOfRank()
        {
            Assert.Equal(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD, CardTypeJudgeLogic.GetCardType(new[] { 15, 24, 33, 60 }));
            // Four identical dominoes map to the same six-gods key as the mixed set above.
            Assert.Equal(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD, CardTypeJudgeLogic.GetCardType(new[] { 33, 33, 33, 33 }));
            Assert.Equal(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 11, 22, 44, 66 }));
            Assert.Equal(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 66, 65, 55, 64 }));
            Assert.Equal(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES, CardTypeJudgeLogic.GetCardType(new[] { 10, 11, 12, 3 }));
            Assert.Equal(LocKey.KEY_NONE, CardTypeJudgeLogic.GetCardType(new[] { 12, 34, 56, 11 }));

            Assert.Equal("Big Series", CardTypeJudgeLogic.GetCardTypeText(new[] { 66, 65, 55, 64 }));
            Assert.Equal("", CardTypeJudgeLogic.GetCardTypeText(new[] { 12, 34, 56, 11 }));
            // Three dominoes, one short of the four-domino set, give empty text just like the
            // unranked set.
            Assert.Equal("", CardTypeJudgeLogic.GetCardTypeText(new[] { 33, 33, 33 }));
        }
    }

    public class TextAnimationTests : PlayerTest
    {
        [Fact]
        public void DigitRollsUpToTheTargetOverTime()
        {
            var digit = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Lottery/Digit"));
            var anim = digit.GetComponent<TextAnimationtest>();
            var current = digit.transform.Find("mCurText").GetComponent<Text>();
            var next = digit.transform.Find("mTargetText").GetComponent<Text>();

            // Right after StartAni the current text shows 8 and the next text shows 9, waiting 40
            // units above.
            anim.StartAni(8, 1, true);
            Assert.Equal("8", current.text);
            Assert.Equal("9", next.text);
            Assert.Equal(40f, next.rectTransform.anchoredPosition.y);
            UnityPlayer.Step(0.05f);
            // After 0.05 s the next digit is part way down, between its start at 40 and its rest
            // at 0.
            Assert.InRange(next.rectTransform.anchoredPosition.y, 5f, 35f);

            // A second later the roll has settled: the current text shows 0 at -40, and the next
            // text shows 1 at rest, checked to three decimals.
            UnityPlayer.Step(1f);
            Assert.Equal("0", current.text);
            Assert.Equal("1", next.text);
            Assert.Equal(0f, next.rectTransform.anchoredPosition.y, 3);
            Assert.Equal(-40f, current.rectTransform.anchoredPosition.y, 3);
        }
    }
}
