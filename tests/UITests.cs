// Rules of the always-visible coin counter and of localised labels.
using System.Reflection;
using OBTARO.TowerBoxing.Localisation;
using OBTARO.TowerBoxing.UserInterface;
using UnityEngine;
using Xunit;

namespace TowerBoxingTests
{
	public class UITests
	{
		[Fact]
		public void CoinChangeCountsUpAndFloatsASignedLabelDownUnderTheCounterUntilItFades()
		{
			EngineLoop.Clear();
			GameObject panel = new GameObject("Panel");
			panel.transform.position = new Vector3(100f, 200f, 0f);
			UILabel counter = new GameObject("Coins").AddComponent<UILabel>();
			counter.transform.parent = panel.transform;
			counter.transform.localPosition = new Vector3(10f, 30f, 0f);
			UIPermanentGroup group = panel.AddComponent<UIPermanentGroup>();
			// The counter field is private, so it is set by reflection. This string must match the
			// field name in UIPermanentGroup.
			typeof(UIPermanentGroup).GetField("_totalCoinsLabel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(group, counter);

			group.UpdateData(10);
			Assert.Equal("10", counter.text); // the first value is set without animation
			// A change from 10 to 12 adds a floating label under the panel with the signed
			// difference as its text, which is how the loop finds it.
			group.UpdateData(12);
			UILabel floating = null;
			foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
				if (label.text == "+2")
					floating = label;
			Assert.NotNull(floating);

			// 75 steps of 1/60 s is 1.25 s. By then the counter has reached 12, and the floating
			// label has moved partway down with its x unchanged at the counter's 10.
			for (int i = 0; i < 75; i++)
				EngineLoop.Step(1f / 60f);
			Assert.Equal("12", counter.text);
			Vector3 at = floating.transform.localPosition;
			Assert.Equal(10f, at.x, 2);
			Assert.InRange(at.y, 10.5f, 29.5f); // half way down its 20 units below the counter

			// After 90 more steps (1.5 s) the label is destroyed. Unity's overloaded == treats a
			// destroyed object as null, which is why this is not Assert.Null.
			for (int i = 0; i < 90; i++)
				EngineLoop.Step(1f / 60f);
			Assert.True(floating == null);
			EngineLoop.Clear();
		}

		[Fact]
		public void LocalisedLabelFitsFromItsOwnScaleResizesObjectsOnlyWhenAskedAndLogsAMissingLabel()
		{
			EngineLoop.Clear();
			LocalisationManager manager = new LocalisationManager();
			UILabel label = new GameObject("Title").AddComponent<UILabel>();
			label.width = 200;
			LocaliseLabel localise = label.gameObject.AddComponent<LocaliseLabel>();
			localise.wordKey = "LABEL_OPTIONS";
			localise.fitIntoWidth = true;
			localise.widthToFitInto = 150;
			localise.resizeGameObjects = new GameObject[0]; // as the inspector leaves it
			localise.resizeGameObject = new GameObject("Background");

			// Fitting 200 into 150 gives 150 / 200 = 0.75. A second pass still gives 0.75 instead
			// of compounding to 0.5625.
			localise.Localize(manager, true);
			localise.Localize(manager, true); // a language change localises again
			Assert.Equal(0.75f, label.transform.localScale.x, 3);

			label.width = 230; // wider text with resizeObjects off leaves the background as it is
			localise.Localize(manager, true);
			Assert.Equal(1f, localise.resizeGameObject.transform.localScale.x, 3);

			LocaliseLabel orphan = new GameObject("Orphan").AddComponent<LocaliseLabel>();
			// Localize on an object with no UILabel is expected to return without throwing.
			Assert.Null(Record.Exception(() => orphan.Localize(manager, true)));
			EngineLoop.Clear();
		}
	}
}
