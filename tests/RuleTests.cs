/*
 * Checks the event and fade behaviour that the section stories depend on, reading the results
 * directly from listener counters and the canvas group alpha.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void EventManager_StopListeningRemovesOnlyThatListener()
    {
        int first = 0, second = 0;
        Action<BasicEvent> firstListener = e => first += (int)e.Data;
        Action<BasicEvent> secondListener = e => second += (int)e.Data;
        EventManager.StartListening("OnRuleTest", firstListener);
        EventManager.StartListening("OnRuleTest", secondListener);
        // The first trigger adds 1 to both; the second adds 2 to second only; the third, with no
        // listeners left, adds nothing, so first ends at 1 and second at 3.
        EventManager.TriggerEvent("OnRuleTest", new BasicEvent(1));

        EventManager.StopListening("OnRuleTest", firstListener);
        EventManager.TriggerEvent("OnRuleTest", new BasicEvent(2));
        EventManager.StopListening("OnRuleTest", secondListener);
        EventManager.TriggerEvent("OnRuleTest", new BasicEvent(4));
        Assert.Equal(1, first);
        Assert.Equal(3, second);
    }

    [Theory]
    [InlineData(FadeType.In, 1f, 1f, 1f)]
    [InlineData(FadeType.Out, 0f, 0f, 0f)]
    [InlineData(FadeType.InOut, 1f, 1f, 0f)]
    [InlineData(FadeType.OutIn, 0f, 0f, 1f)]
    public void Fader_FadesHoldsAndFadesBack(FadeType fadeType, float afterOneSecond, float afterTwo, float afterFour)
    {
        Start("Identification");
        Fader fader = Find<Fader>("DataBubblePicture");
        CanvasGroup canvasGroup = fader.GetComponent<CanvasGroup>();
        // The alpha starts opposite to the first fade's target, so each row checks a full swing.
        canvasGroup.alpha = fadeType == FadeType.In || fadeType == FadeType.InOut ? 0f : 1f;

        fader.StartCoroutine(fader.Fade(fadeType));
        // Checks fall at 1.1, 2.1 and 4.2 seconds, to three decimals: InOut reaches 1, still holds
        // 1 at 2.1, then is back to 0 by 4.2.
        Run("wait 1.1");
        Assert.Equal(afterOneSecond, canvasGroup.alpha, 3);
        Run("wait 1");
        Assert.Equal(afterTwo, canvasGroup.alpha, 3);
        Run("wait 2.1");
        Assert.Equal(afterFour, canvasGroup.alpha, 3);
    }
}
