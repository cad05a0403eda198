/*
 * Starts in TestScene, taps the SDK button twice and then auth, and checks the log: the UI is
 * hidden, then shown, and auth reports not premium.
 */
using Xunit;

public class TestSceneTests
{
	[Fact]
	public void ButtonsShowAndHideTheSdkUiAndAuthAnswersNotPremium()
	{
		using (Player p = new Player("TestScene"))
		{
			p.Do("tap ShowAlvitroSDKBtn", "tap ShowAlvitroSDKBtn", "tap AuthBtn");
			Assert.Contains("TextScene awake\nTextScene start\n[AlvitroSDK] UI hidden\n[AlvitroSDK] UI shown\n[AlvitroSDK] Auth: not premium\nAuth False!!", p.Log);
		}
	}
}
