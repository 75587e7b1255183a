/*
 * Tests for the item category table: how the list file is written when missing and overlaid when
 * present, how its lines are parsed, the refresh button, the dump format, and the order of lookups
 * that picks an item's category. Every test runs in the shared "CorePlugin" collection, so the
 * list file at ListeYolu and the loaded table carry over between tests. That is why each test
 * writes or deletes the file first and then triggers a load itself.
 */
using System.IO;
using System.Linq;
using Xunit;
using static GalvaDex.EsyaKategorileri;
using static GalvaDex.Tests.Oyuncu;
using ItemType = ItemDrop.ItemData.ItemType;

namespace GalvaDex.Tests
{
    [Collection("CorePlugin")]
    public class EsyaTestleri
    {
        [Fact]
        public void EsyaTablosuKurulurEksikDosyaYazilirVarOlanUstuneSerilir()
        {
            // Deleting the file first forces the database Awake below to write a fresh list
            // instead of reading an old one.
            File.Delete(ListeYolu);
            Oyun.Veritabani.gameObject.SendMessage("Awake");
            string[] satirlar = File.ReadAllLines(ListeYolu);
            Assert.All(satirlar.Take(2), s => Assert.StartsWith("# ", s));
            // The written file has exactly one header per category, 1 to 15 in order, each built
            // from KategoriAdi.
            Assert.Equal(Enumerable.Range(1, 15).Select(k => $"### {KategoriAdi(k)} ###"), satirlar.Where(s => s.StartsWith("###")));
            // Items are listed under their category header, here CopperOre and Stone under
            // category 2, and a blank line closes each section.
            Assert.Equal(new[] { "CopperOre = 2", "Stone = 2", "" }, satirlar.SkipWhile(s => !s.StartsWith("### 2 ")).Skip(1).Take(3));
            // With a null prefab name the item is still found by its "$item_raspberries" token.
            Assert.Equal(7, KategoriBul(Esya(null, "$item_raspberries")));

            // An existing file is laid over the built table rather than replacing it, so Stone
            // moves from its default 2 to 6.
            File.WriteAllText(ListeYolu, "Stone = 6\n");
            Oyun.Veritabani.gameObject.SendMessage("Awake");
            Assert.Equal(6, KategoriBul(Esya("Stone")));
        }

        [Fact]
        public void BosEsyaListesiTabloyuKorurVarOlanDosyaYenidenYazilmaz()
        {
            Oyun.Veritabani.gameObject.SendMessage("Awake");
            File.WriteAllText(ListeYolu, "Wood = 4\n");
            // An ObjectDB with no items runs Awake, and raspberries still resolve to 7, so an
            // empty item list leaves the earlier table in place.
            new UnityEngine.GameObject("ObjectDB").AddComponent<ObjectDB>().gameObject.SendMessage("Awake");
            Assert.Equal(7, KategoriBul(Esya(null, "$item_raspberries")));
            Oyun.Veritabani.gameObject.SendMessage("Awake");
            // The file already exists, so a second database Awake leaves its contents exactly as
            // written.
            Assert.Equal("Wood = 4\n", File.ReadAllText(ListeYolu));
        }

        [Fact]
        public void YenileDugmesiDosyayiOkurVeMesajVerir()
        {
            File.WriteAllText(ListeYolu, "Coins = 1\n");
            MenuyuAc("Core Ayarlari");
            Tikla("Esya Listesini Yenile");
            Assert.Contains("Message Center: Dorvovik_EsyaListesi.txt dosyadan yenilendi!", Ekran);
            Assert.Equal(1, KategoriBul(Esya("Coins")));
            MenuyuKapat();
        }

        [Fact]
        public void DosyaSatirlari_YorumlarHataliSatirlarVeTekrarlar()
        {
            // Trace: "# Kutu1" is commented out, "Kutu2" keeps 3 with its trailing "# not"
            // dropped, "Kutu3 3" has no '=', "= 4" has an empty name, 16 is out of range, "abc" is
            // not a number, and the second Kutu6 line wins with 7. Every rejected entry falls back
            // to 5, the same value a null item gets.
            File.WriteAllText(ListeYolu, "# Kutu1 = 3\nKutu2 = 3 # not\nKutu3 3\n= 4\nKutu4 = 16\nKutu5 = abc\nKutu6 = 2\nKutu6 = 7\n");
            DosyadanYukle();
            Assert.Equal(new[] { 5, 3, 5, 5, 5, 7 }, new[] { "# Kutu1", "Kutu2", "", "Kutu4", "Kutu5", "Kutu6" }.Select(ad => KategoriBul(Esya(ad))));
        }

        [Fact]
        public void EsyalarKategoriAdlariylaYazilir()
        {
            Assert.Contains("TrophyDeer: 12 - Yaratik Kafalari (Trophy)", Yakala(Oyun.EsyalariYaz));
            // 16 is the label for an unassigned item, one past the 15 real categories.
            Assert.Equal("Atanmamis (L ile Sec)", KategoriAdi(16));
        }

        [Fact]
        public void KategoriBul_OnceOnekAdiSonraBelirtecSonraKurallar()
        {
            // The file maps the prefab name KutuA to 9 and the token $item_kutua to 10, so the
            // next three lines can show which lookup wins.
            File.WriteAllText(ListeYolu, "KutuA = 9\n$item_kutua = 10\n");
            DosyadanYukle();
            Assert.Equal(9, KategoriBul(Esya("KutuA", "$item_kutua")));
            Assert.Equal(10, KategoriBul(Esya("KutuB", "$item_kutua")));
            Assert.Equal(12, KategoriBul(Esya("KutuB", "$item_kutub", ItemType.Trophy)));
            // A null item gets the fallback category 5 and does not throw.
            Assert.Equal(5, KategoriBul(null));
        }

        [Theory]
        [InlineData("TrophyFish", ItemType.Material, 0f, 12)]
        [InlineData("SurtlingCore", ItemType.Material, 0f, 6)]
        [InlineData("AncientSeed", ItemType.Material, 0f, 6)]
        [InlineData("MeatCleaver", ItemType.OneHandedWeapon, 0f, 11)]
        [InlineData("TurnipSeeds", ItemType.Material, 0f, 10)]
        [InlineData("Ruby", ItemType.Material, 0f, 15)]
        [InlineData("BronzeNails", ItemType.Material, 0f, 14)]
        [InlineData("MeadTasty", ItemType.Consumable, 0f, 13)]
        [InlineData("MeadowsCarrot", ItemType.Material, 0f, 8)]
        [InlineData("CookedLoxMeat", ItemType.Consumable, 50f, 9)]
        [InlineData("UncookedSausages", ItemType.Material, 0f, 8)]
        [InlineData("Blueberries", ItemType.Consumable, 10f, 7)]
        [InlineData("Xyzzy", ItemType.Consumable, 10f, 8)]
        [InlineData("Iron", ItemType.Material, 0f, 3)]
        [InlineData("IronOre", ItemType.Material, 0f, 2)]
        [InlineData("LeatherScraps", ItemType.Material, 0f, 4)]
        [InlineData("FineWood", ItemType.Material, 0f, 1)]
        [InlineData("Ooze", ItemType.Material, 0f, 5)]
        public void VarsayilanKategori_KurallarSirasiyla(string prefab, ItemType tur, float yemek, int beklenen)
        {
            // Only the prefab, type and food value vary, with an empty token. Blueberries and
            // Xyzzy share type and food yet give 7 and 8, and Iron and IronOre give 3 and 2, so
            // the name rules are checked before type or food.
            Assert.Equal(beklenen, KategoriBul(Esya(prefab, "", tur, yemek)));
        }
    }
}
