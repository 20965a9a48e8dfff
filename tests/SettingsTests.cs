/*
 * Tests that settings changed on the shared Configuration are written to PlayerPrefs and read back
 * by a fresh instance calling loadData.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void ConfigurationKeepsTheSettingsThroughPlayerPrefs()
	{
		Play.Start();
		Configuration settings = Configuration.Instance;
		// These three asserts expect fresh defaults after Play.Start: accelerometer steering,
		// touch-area acceleration and Camara2.
		Assert.Equal(eInputMode.turnAccelerometer, settings.getInputMode().turnMode);
		Assert.Equal(eInputMode.accelerateTouchArea, settings.getInputMode().accelerateMode);
		Assert.Equal(eCamara.Camara2, settings.getCamara());
		settings.setTurnMode(eInputMode.turnTouchArea);
		settings.setAccelerationMode(eInputMode.accelerateAutomatic);
		settings.setPlayerCarType(ePlayerCarType.CarF1);
		settings.setIndexCarSelected(13);
		settings.setPlayerCarColor(ePlayerCarType.CarF1, 2);
		settings.setCamara(eCamara.Camara1);
		settings.changeSound();
		settings.changeMusic();

		// A new instance is used so the asserts below read persisted values, not the fields set
		// above.
		Configuration read = new Configuration();
		read.loadData();

		Assert.Equal(eInputMode.turnTouchArea, read.getInputMode().turnMode);
		Assert.Equal(eInputMode.accelerateAutomatic, read.getInputMode().accelerateMode);
		Assert.Equal(ePlayerCarType.CarF1, read.getPlayerCarType());
		Assert.Equal(13, read.getIndexCarSelect());
		Assert.Equal(2, read.getPlayerCarColor(ePlayerCarType.CarF1));
		// Only the F1 colour was set, so the truck's colour is expected to stay 0.
		Assert.Equal(0, read.getPlayerCarColor(ePlayerCarType.CarTruck));
		Assert.Equal(eCamara.Camara1, read.getCamara());
		// One changeSound and one changeMusic call are expected to leave both switched off.
		Assert.False(read.getSound());
		Assert.False(read.getMusic());
	}
}
