/*
 * Checks the DORVARAUtils helpers against the test engine's fixed phone setup. They cover money
 * formatting, Unix timestamps, aspect sizing, MD5, encryption round trips, screen figures,
 * screenshots, URL building, paths, deep cloning and loading a prefab from resources a frame
 * later. Several tests change static state, such as the current culture or Screen.dpi, and restore
 * it in a finally block, because all tests share one static world.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DORVARA;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	[Theory]
	[InlineData ("999", "999")]
	[InlineData ("1000", "1K")]
	[InlineData ("1234567", "1.23M")]
	[InlineData ("1000000000", "1B")]
	[InlineData ("1000000000000", "1KB")]
	[InlineData ("1000000000000000", "1MB")]
	[InlineData ("1000000000000000000", "1BB")]
	[InlineData ("1000000000000000000000", "1KBB")]
	[InlineData ("1000000000000000000000000", "1MBB")]
	[InlineData ("1000000000000000000000000000", "1BBB")]
	[InlineData ("0", "0")]
	public void MoneyTakesASuffixEveryThreeDigits (string money, string shown)
	{
		// Parsing with the invariant culture keeps the long digit strings valid whatever the
		// machine's locale is.
		Assert.Equal (shown, DORVARAUtils.MoneyForDisplay (decimal.Parse (money, CultureInfo.InvariantCulture)));
	}

	[Fact]
	public void MoneyWithDotsAndALineBreak ()
	{
		// The second argument sets the number of decimals: 1234567 shows as 1.2M here instead of
		// the default 1.23M. Below 1000 there is no suffix, so 12.5 simply follows the culture's
		// F2 format.
		Assert.Equal ("1.2M", DORVARAUtils.MoneyForDisplay (1234567m, 1));
		Assert.Equal (12.5.ToString ("F2"), DORVARAUtils.MoneyForDisplay (12.5m, 2));
		// With the third argument true, a line break goes between the number and its suffix. A
		// value with no suffix, such as 12, gets no break at all.
		Assert.Equal ("1.23\nM", DORVARAUtils.MoneyForDisplay (1234567m, -1, true));
		Assert.Equal ("12", DORVARAUtils.MoneyForDisplay (12m, -1, true));
	}

	[Fact]
	public void TimestampsToAndFromUnixSeconds ()
	{
		var noon = new DateTime (2026, 12, 13, 12, 0, 0, DateTimeKind.Utc);
		Assert.Equal (1797163200, DORVARAUtils.ConvertToTimestamp (noon));
		Assert.Equal (noon, DORVARAUtils.ConvertTimestamp (1797163200).ToUniversalTime ());
	}

	[Fact]
	public void AspectFitAndFillNeverEnlarge ()
	{
		var inside = new Vector2 (50, 20);
		// A size that already fits inside the box is returned unchanged by both methods.
		Assert.Equal (inside, DORVARAUtils.GetAspectSizeFit (inside, new Vector2 (100, 100)));
		Assert.Equal (inside, DORVARAUtils.GetAspectSizeFill (inside, new Vector2 (100, 100)));
		// Fit scales 400x200 by the smaller ratio, min(100/400, 100/200) = 0.25, giving 100x50.
		// Fill uses the larger ratio, 0.5, giving 200x100.
		Assert.Equal (new Vector2 (100, 50), DORVARAUtils.GetAspectSizeFit (new Vector2 (400, 200), new Vector2 (100, 100)));
		Assert.Equal (new Vector2 (200, 100), DORVARAUtils.GetAspectSizeFill (new Vector2 (400, 200), new Vector2 (100, 100)));
	}

	[Fact]
	public void Md5AndTheCurrencySymbol ()
	{
		Assert.Equal ("5d41402abc4b2a76b9719d911017c592", DORVARAUtils.GetMD5 ("hello"));
		var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone ();
		culture.NumberFormat.CurrencySymbol = "€";
		var before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = culture;
		try {
			Assert.Equal ("€", DORVARAUtils.GetCurrenceSymbol ());
		} finally {
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void EncryptionRoundTripsAsHexBase64AndBytes ()
	{
		string hex = DORVARAUtils.Encrypt ("secret ü", "key12345");
		// The hex output comes in whole groups of 16 hex characters, which is whole 8-byte blocks.
		Assert.Matches ("^([0-9A-F]{16})+$", hex);
		Assert.Equal ("secret ü", DORVARAUtils.Decrypt (hex, "key12345"));
		Assert.Equal ("secret ü", DORVARAUtils.DecryptFromBase64 (DORVARAUtils.EncryptToBase64 ("secret ü", "key12345"), "key12345"));
		var bytes = DORVARAUtils.Encrypt (Encoding.UTF8.GetBytes ("abc"), "key12345");
		Assert.Equal ("abc", DORVARAUtils.InitDecrypt (bytes, "key12345"));
		// The eight-character key works, while the five-character key "short" throws an
		// ArgumentException.
		Assert.ThrowsAny<ArgumentException> (() => DORVARAUtils.Encrypt ("secret", "short"));
	}

	[Fact]
	public void ScreenFiguresOfThePhone ()
	{
		Assert.Equal (3, DORVARAUtils.DP ());
		Assert.Equal (440, DORVARAUtils.DPI ());
		Assert.True (DORVARAUtils.IsRetina ());
		Assert.Equal (5, DORVARAUtils.ScreenSizeWithInch ());
		Assert.True (DORVARAUtils.IsMobile ());

		// With a dpi of 0 the inch size comes back as 0 rather than failing. The finally block
		// restores 440 so that later tests still see the same phone.
		Screen.dpi = 0;
		try {
			Assert.Equal (0, DORVARAUtils.ScreenSizeWithInch ());
			Assert.True (DORVARAUtils.IsMobile ());
		} finally {
			Screen.dpi = 440;
		}
	}

	[Fact]
	public void AScreenshotIsAPngOfTheScreensSize ()
	{
		string saved = null;
		DORVARAUtils.ScreenShot (path => saved = path);
		// The callback does not run until Engine.Frame ends the current frame.
		Assert.Null (saved);
		Engine.Frame ();
		Assert.Equal (Application.persistentDataPath + "/rank.png", saved);
		var png = File.ReadAllBytes (saved);
		// A PNG starts with one byte and then "PNG". Bytes 16 to 24 are the width and height in
		// the header, stored big-endian, so this checks the image size.
		Assert.Equal ("PNG", Encoding.ASCII.GetString (png, 1, 3));
		Assert.Equal (new byte [] { 0, 0, 4, 56, 0, 0, 7, 128 }, png [16..24]);
	}

	[Fact]
	public void UrlsEscapeTheirValues ()
	{
		var values = new Dictionary<string, object> { { "text", "a b&c" }, { "n", 3 } };
		// Spaces become + and & becomes %26. A base URL that already has a query gets its new
		// pairs joined with & instead of ?.
		Assert.Equal ("http://x.org/s?text=a+b%26c&n=3", DORVARAUtils.MakeURLByParams ("http://x.org/s", values));
		Assert.Equal ("http://x.org/s?id=1&text=a+b%26c&n=3", DORVARAUtils.MakeURLByParams ("http://x.org/s?id=1", values));
	}

	[Fact]
	public void StreamingAssetsPathAndADeepClone ()
	{
		Assert.Equal ("jar:file://" + Application.dataPath + "!/assets/", DORVARAUtils.StreamingAssetsPath ());
		var list = new List<int[]> { new [] { 1, 2 } };
		var copy = (List<int[]>)DORVARAUtils.CloneObject (list);
		copy [0] [0] = 9;
		// Changing the copy's inner array leaves the original untouched, so the clone copies
		// nested arrays too.
		Assert.Equal (1, list [0] [0]);
		Assert.Equal (2, copy [0] [1]);
	}

	[Fact]
	public void APrefabFromResourcesComesAFrameLater ()
	{
		var prefab = Engine.Prefab (new GameObject ("Coin"));
		Resources.assets ["Coin"] = prefab;
		// missing starts out as the prefab, so a null afterwards shows the callback ran and
		// reported the unknown name as null.
		GameObject loaded = null, missing = prefab;
		DORVARAUtilManager.SharedInstance.LoadPrefabFromResourceWithAsync ("Coin", go => loaded = go);
		DORVARAUtilManager.SharedInstance.LoadPrefabFromResourceWithAsync ("None", go => missing = go);
		Assert.Null (loaded);
		Engine.Frame ();
		Assert.Same (prefab, loaded);
		Assert.Null (missing);
	}
}
