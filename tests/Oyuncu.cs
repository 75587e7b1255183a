using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BepInEx;
using GalvaDex.Ornek;
using UnityEngine;
using Xunit;

namespace GalvaDex.Tests
{
    [CollectionDefinition("CorePlugin", DisableParallelization = true)]
    public class CorePluginKoleksiyonu : ICollectionFixture<Oyuncu> { }

    /// <summary>
    /// The person at the keyboard, over the example's host that all tests share (CorePlugin's state is
    /// static): runs frames and reads the lines that the GUI stand-in prints. The collection's fixture,
    /// so that the game is built before any test runs.
    /// </summary>
    public class Oyuncu
    {
        public static readonly Oyun Oyun;
        public static string[] Ekran = new string[0];
        public static string ListeYolu => Path.Combine(Paths.ConfigPath, "Dorvovik_EsyaListesi.txt");

        /// <summary>
        /// Loads the plug-ins and builds the game before any member of this class is used.
        /// </summary>
        static Oyuncu()
        {
            Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName;
            Oyun = new Oyun(Path.Combine(AppContext.BaseDirectory, "items.txt"));
        }

        public static string[] Yakala(Action eylem)
        {
            StringWriter cikti = new StringWriter();
            TextWriter eski = Console.Out;
            Console.SetOut(cikti);
            try { eylem(); }
            finally { Console.SetOut(eski); }
            return cikti.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] Kare(Vector2? tiklama = null, params KeyCode[] tuslar) => Ekran = Yakala(() => Oyun.Kare(tiklama, tuslar));

        public static string[] Bas(KeyCode tus) => Kare(null, tus);

        /// <summary>
        /// A control's text: what follows its kind and its rect.
        /// </summary>
        public static string Metin(string satir) => satir.Substring(satir.IndexOf(' ', satir.IndexOf(' ') + 1) + 1).Trim();

        public static string[] Metinler => Ekran.Where(s => !s.StartsWith("Cursor: ")).Select(Metin).ToArray();

        /// <summary>
        /// Clicks, at oran of its width, the control whose text is metin, or with tur the first
        /// control of that kind from there on.
        /// </summary>
        public static string[] Tikla(string metin, string tur = null, float oran = 0.5f)
        {
            int i = Array.FindIndex(Ekran, s => Metin(s) == metin);
            if (tur != null) i = Array.FindIndex(Ekran, i, s => s.StartsWith(tur + " "));
            float[] alan = Ekran[i].Split(' ')[1].Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return Kare(new Vector2(alan[0] + alan[2] * oran, alan[1] + alan[3] / 2));
        }

        public static string[] MenuyuAc(string sekme)
        {
            CorePlugin.HariciPencereAcik = false;
            if (CorePlugin.HerhangiPencereAcikMi()) Kare();
            else Bas(CorePlugin.MenuTusu.Value);
            return Tikla(sekme);
        }

        public static void MenuyuKapat()
        {
            CorePlugin.HariciPencereAcik = false;
            if (CorePlugin.HerhangiPencereAcikMi()) { Kare(); Tikla("KAPAT"); }
        }

        public static ItemDrop.ItemData Esya(string prefab, string token = "", ItemDrop.ItemData.ItemType tur = ItemDrop.ItemData.ItemType.Material, float yemek = 0f)
        {
            ItemDrop.ItemData esya = new ItemDrop.ItemData { m_dropPrefab = prefab == null ? null : new GameObject(prefab) };
            esya.m_shared.m_name = token;
            esya.m_shared.m_itemType = tur;
            esya.m_shared.m_food = yemek;
            return esya;
        }
    }
}
