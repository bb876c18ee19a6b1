using System.Linq;
using Alrenix.Framework;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FloorIsLava.Tests
{
	public class LocalizationTests
	{
		[Fact]
		public void TermsAreAddedListedByPrefixAndRemoved()
		{
			using var session = new GameSession(boot: false);
			new GameObject("I2Languages").AddComponent<LanguageSource>();
			LanguageSource source = EditorLocalizationHelper.GetLanguageSource();
			EditorLocalizationHelper.AddTerm(source, "Challenge_1", "Reach [x] points");
			EditorLocalizationHelper.AddTerm(source, "Title", "Floor Is Lava");

			TermList list = new TermList(source, "Challenge_");
			list.AddAnother();
			list.AddAnother("Jump [x] times");
			Assert.Equal(new[] { "Challenge_1", "Challenge_2", "Challenge_3" }, EditorLocalizationHelper.GetTerms(source, "Challenge_").Select(t => t.Term));
			Assert.Equal("Jump [x] times", EditorLocalizationHelper.GetTerm(source, "Challenge_3").Languages[0]);
			Assert.Equal("...filler text...", LocalizationManager.GetTermData("Challenge_2").Languages[0]);

			list.RemoveAt(0);
			list.RemoveLast();
			Assert.Equal(new[] { "Title", "Challenge_2" }, source.GetTermsList());
			list.RemoveTerm("Challenge_2");
			Assert.Empty(list.listOfTerms);
			Assert.Equal("Challenge_1", list.AddAnother().Term);
			Assert.Equal(new[] { "Title", "Challenge_1" }, source.GetTermsList());
		}

		[Fact]
		public void CallBackReplaceReplacesItsParametersInTheTranslation()
		{
			using var session = new GameSession(boot: false);
			LanguageSource source = new GameObject("I2Languages").AddComponent<LanguageSource>();
			EditorLocalizationHelper.AddTerm(source, "Best", "Best: [x] ([x])");
			GameObject go = new GameObject("BestText");
			go.SetActive(false);
			Text text = go.AddComponent<Text>();
			Localize localize = go.AddComponent<Localize>();
			CallBackReplace replace = go.AddComponent<CallBackReplace>();
			replace.callbackList = new[] { new CallBackReplace.ParameterReplace { parameter = "[x]", replaceWith = go.AddComponent<LocalizationCallbackBase>() } };
			localize.LocalizeEvent.AddListener(replace.OnModifyLocalization);
			localize.Term = "Best";
			go.SetActive(true);
			Assert.Equal("Best: REPLACED STAT (REPLACED STAT)", text.text);
		}
	}
}
