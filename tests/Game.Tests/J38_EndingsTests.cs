using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J38: the ending screens (gameOverShow, showOverImage, gameOver). The endings list, the ending texts and the
/// collectibles are in J37_AchievementsTests.</summary>
public class J38_EndingsTests
{
	[Fact]
	public void TheEndingFadesInTheStoryPagesPlaysItsSlidesAndItsPassButtonGoesHome()
	{
		Level.Start(2);
		// With every page's events done (the page lists are empty here), each page fades in over 6 s.
		var end = Level.Build("- end\n  : gameOverShow\n  + player\n" + string.Concat(Enumerable.Range(1, 7).Select(i => "    - " + i + "\n      : Image\n")));
		UnityHost.Run(3);
		var page = end.transform.Find("player/7");
		Assert.True(page.gameObject.activeSelf);
		Assert.InRange(page.GetComponent<Image>().color.a, 0.3f, 0.7f);
		UnityHost.Run(3.1f);
		Assert.Equal(1, page.GetComponent<Image>().color.a);

		// The slides show one after another, then the slide view removes itself.
		var slides = Level.Build("- slides\n  : Image\n  : showOverImage images=[default;default] fadeSpeed=0.5 showSpeed=1\n");
		UnityHost.Run(2f);
		Assert.True(slides != null);
		UnityHost.Run(0.7f);
		Assert.True(slides == null);

		var over = Level.Build("- over\n  : gameOver passBtn=@over/pass\n  + pass\n");
		UnityHost.Step();
		Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
		UnityHost.Click(over.transform.Find("pass").gameObject);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "home", 10));
		Assert.Empty(UnityHost.Errors);
	}
}
