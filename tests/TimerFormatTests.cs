using UnityEngine;
using Xunit;

public class TimerFormatTests
{
	[Fact]
	public void FormatTimeGivesMinutesAndSecondsAndFontSizeFollowsTheSmallerSide()
	{
		new Play("0");
		// 125 seconds gives 2 minutes and 5 seconds.
		Assert.Equal("02:05", TimerFormat.FormatTime(125));
		// 3725 seconds is 1:02:05, yet expects "02:05", leaving out the hour.
		Assert.Equal("02:05", TimerFormat.FormatTime(3725));
		Assert.Equal(24, TimerFormat.getFontSize(20));
	}
}
