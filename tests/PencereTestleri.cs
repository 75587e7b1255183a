/*
 * End-to-end tests of the settings window driven through the Oyuncu helpers: opening, clicking,
 * pressing keys and running frames, then asserting on the drawn texts and on the config files
 * written to disk. They check that the plugin loads its menu key from config, lists registered
 * settings per module tab, edits bool, key, float and int entries and saves them, and captures or
 * cancels a key binding. They also check that an open window frees the cursor and stops player and
 * camera input. CorePlugin.MenuTusu is static and a test here rebinds it to F5, so later tests
 * press MenuTusu.Value rather than a fixed key.
 */
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using GalvaDex.Ornek;
using UnityEngine;
using Xunit;
using static GalvaDex.Tests.Oyuncu;

namespace GalvaDex.Tests
{
    [Collection("CorePlugin")]
    public class PencereTestleri
    {
        /// <summary>
        /// The three lines a frame prints when no window is open; an open window must suppress all
        /// of them.
        /// </summary>
        private static readonly string[] OyunSerbest = { "player moves", "camera turns", "Cursor: Locked, visible False" };

        [Fact]
        public void YuklenenEklentiMenuTusunuBaglarVeYamalariUygular()
        {
            Ornek.Oyun oyun = Oyuncu.Oyun;
            string cfg = Path.Combine(Paths.ConfigPath, "com.dorvovik.core.cfg");
            // A freshly loaded plugin writes only the [Genel] section with the default F1 menu
            // key.
            Assert.Equal(new[] { "[Genel]", "MenuTusu = F1" }, File.ReadAllLines(cfg));
            MenuyuAc("Core Ayarlari");
            Assert.Contains("Ayar Menusu Tusu", Metinler);
            MenuyuKapat();

            File.WriteAllText(cfg, "[Genel]\nMenuTusu = F5\n");
            // A second CorePlugin Awake rereads the edited cfg, so the static menu key becomes F5
            // for the rest of the collection.
            new GameObject("CorePlugin").AddComponent<CorePlugin>().gameObject.SendMessage("Awake");
            Assert.Equal(KeyCode.F5, CorePlugin.MenuTusu.Value);

            File.Delete(ListeYolu);
            oyun.Veritabani.gameObject.SendMessage("Awake");
            Assert.True(File.Exists(ListeYolu));
        }

        [Fact]
        public void AyarlarModulununSekmesindeKayitSirasiylaGorunur()
        {
            ConfigFile dosya = new ConfigFile(Path.Combine(Paths.ConfigPath, "ikinci.cfg"));
            ConfigEntry<bool> acik = dosya.Bind("Genel", "Acik", false, "");
            // Acik is registered twice on purpose; the expected rows show the duplicate drawn a
            // second time rather than merged.
            CorePlugin.AyarEkle("Ikinci Modul", "Acik", "", acik);
            CorePlugin.AyarEkle("Ikinci Modul", "Tus", "", dosya.Bind("Genel", "Tus", KeyCode.G, ""));
            CorePlugin.AyarEkle("Ikinci Modul", "Oran", "", dosya.Bind("Genel", "Oran", 0.25f, ""), 0f, 1f);
            CorePlugin.AyarEkle("Ikinci Modul", "Sayi", "", dosya.Bind("Genel", "Sayi", 2, ""), 0, 5);
            CorePlugin.AyarEkle("Ikinci Modul", "Acik", "", acik);

            MenuyuAc("Ikinci Modul");
            // Rows after the "Esya Listesini Yenile" button belong to the selected module. Blank
            // labels are dropped so only names and values remain.
            string[] satirlar = Metinler.SkipWhile(s => s != "Esya Listesini Yenile").Skip(1).Where(s => s != "").ToArray();
            // Each type draws its own way: bool as KAPALI or AKTIF, a key as "[ G ]", a float as
            // "Deger: " with four decimals plus the raw value, and an int as "Deger: " plus the
            // number.
            Assert.Equal(new[] { "Acik", "KAPALI", "Tus", "[ G ]", "Oran", "Deger: 0.2500", "0.25", "Sayi", "Deger: 2", "2", "Acik", "KAPALI" }, satirlar);
            MenuyuKapat();
        }

        [Fact]
        public void MenuTusuPencereyiAcipKapatirKapatTusBeklemesiniBirakir()
        {
            MenuyuAc("Ornek Modul");
            Assert.Contains("KAPAT", Metinler);
            Bas(CorePlugin.MenuTusu.Value);
            Assert.DoesNotContain("KAPAT", Metinler);

            MenuyuAc("Ornek Modul");
            Tikla("Pencere Tusu", "Button");
            // KAPAT closes the window while a key is awaited. The next menu key press then reopens
            // the menu instead of being bound, which is why the binding text still shows the old
            // key.
            Tikla("KAPAT");
            Assert.False(CorePlugin.HerhangiPencereAcikMi());
            Bas(CorePlugin.MenuTusu.Value);
            Assert.Contains($"[ {OrnekModul.PencereTusu.Value} ]", Metinler);
            MenuyuKapat();
        }

        [Fact]
        public void SekmeToggleVeSurgulerDegeriConfigUzerindenDegistirir()
        {
            MenuyuAc("Core Ayarlari");
            Assert.DoesNotContain("Hiz", Metinler);
            Tikla("Ornek Modul");
            Assert.Contains("Hiz", Metinler);

            bool once = OrnekModul.Aktif.Value;
            Tikla(once ? "AKTIF" : "KAPALI");
            // 0.123456 is shown and saved as 0.1235, rounded to four decimals. The Kare call runs
            // a frame so the new values are drawn before checking.
            Tikla("Hiz", "HorizontalSlider", 0.123456f);
            Tikla("Adet", "HorizontalSlider", 0.3f);
            Kare();
            Assert.Contains(once ? "KAPALI" : "AKTIF", Metinler);
            Assert.Contains("Deger: 0.1235", Metinler);
            Assert.Contains("Deger: 4", Metinler);
            string[] cfg = File.ReadAllLines(Path.Combine(Paths.ConfigPath, "com.dorvovik.ornek.cfg"));
            Assert.Equal(new[] { $"Aktif = {!once}", "Hiz = 0.1235", "Adet = 4" }, cfg.Skip(1).Take(3));
            MenuyuKapat();
        }

        [Fact]
        public void TusAtamaSonrakiTusuBaglarFareTiklamasiniDegil()
        {
            MenuyuAc("Ornek Modul");
            Tikla("Pencere Tusu", "Button");
            // A frame with the mouse at 700,600 must not end the wait; only the next key press
            // becomes the binding.
            Kare(new Vector2(700f, 600f));
            Assert.Contains("[ TUSA BASIN... ]", Metinler);
            Bas(KeyCode.K);
            Assert.Equal(KeyCode.K, OrnekModul.PencereTusu.Value);
            Assert.Contains("[ K ]", Metinler);
            Assert.Contains("PencereTusu = K", File.ReadAllLines(Path.Combine(Paths.ConfigPath, "com.dorvovik.ornek.cfg")));
            MenuyuKapat();
        }

        [Theory]
        [InlineData("Escape")]
        [InlineData("MenuTusu")]
        [InlineData("IkinciTiklama")]
        [InlineData("SekmeDegisimi")]
        public void TusAtama_IptalEdilirVeDegerKalir(string iptal)
        {
            KeyCode once = OrnekModul.PencereTusu.Value;
            MenuyuAc("Ornek Modul");
            Tikla("Pencere Tusu", "Button");
            if (iptal == "Escape") Bas(KeyCode.Escape);
            if (iptal == "MenuTusu") Bas(CorePlugin.MenuTusu.Value);
            if (iptal == "IkinciTiklama") Tikla("Pencere Tusu", "Button");
            // Switching to another tab and back also drops the pending binding.
            if (iptal == "SekmeDegisimi") { Tikla("Core Ayarlari"); Tikla("Ornek Modul"); }
            Assert.True(CorePlugin.HerhangiPencereAcikMi());
            // In every case the window stays open, and J pressed afterwards leaves PencereTusu
            // unchanged.
            Bas(KeyCode.J);
            Assert.Equal(once, OrnekModul.PencereTusu.Value);
            MenuyuKapat();
        }

        [Fact]
        public void AcikPencereImleciKarakteriVeKamerayiDondurur()
        {
            MenuyuKapat();
            Assert.Equal(OyunSerbest, Kare());
            Bas(CorePlugin.MenuTusu.Value);
            Assert.Equal("Cursor: None, visible True", Ekran.Last());
            Assert.DoesNotContain(Ekran, s => OyunSerbest.Contains(s));
            Bas(CorePlugin.MenuTusu.Value);

            // The module's own window key opens a window too, which unlocks the cursor; pressing
            // it again closes it and restores normal player and camera input.
            Assert.Equal(new[] { "Cursor: None, visible True" }, Bas(OrnekModul.PencereTusu.Value));
            Assert.True(CorePlugin.HerhangiPencereAcikMi());
            Assert.Equal(OyunSerbest, Bas(OrnekModul.PencereTusu.Value));
        }
    }
}
