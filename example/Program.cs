// The host's part, and no more: in the game, BepInEx's loader creates the plug-in, Unity drives its
// frames, the game calls the patched methods and other modules call the plug-in. Here this program
// plays all of them over the stand-ins in stubs/: it loads CorePlugin and one other module
// (OrnekModul), builds the game's objects and ObjectDB from an items file, then runs one frame for
// each line read from standard input.
using System;
using System.Globalization;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;

namespace GalvaDex.Ornek
{
    /// <summary>
    /// Another module that registers its settings in the shared window and has a window of its own.
    /// </summary>
    [BepInPlugin("com.dorvovik.ornek", "Ornek Modul", "1.0.0")]
    public class OrnekModul : BaseUnityPlugin
    {
        public const string ModulAdi = "Ornek Modul";
        public static ConfigEntry<bool> Aktif;
        public static ConfigEntry<float> Hiz;
        public static ConfigEntry<int> Adet;
        public static ConfigEntry<KeyCode> PencereTusu;

        private void Awake()
        {
            Aktif = Config.Bind("Genel", "Aktif", true, "Modulu acar/kapatir");
            Hiz = Config.Bind("Genel", "Hiz", 0.5f, "Hiz carpani");
            Adet = Config.Bind("Genel", "Adet", 3, "Adet");
            PencereTusu = Config.Bind("Genel", "PencereTusu", KeyCode.F2, "Modulun kendi penceresinin tusu");
            CorePlugin.AyarEkle(ModulAdi, "Aktif", "Modulu acar/kapatir.", Aktif);
            CorePlugin.AyarEkle(ModulAdi, "Hiz", "Hiz carpani (0-1).", Hiz, 0f, 1f);
            CorePlugin.AyarEkle(ModulAdi, "Adet", "Adet (1-10).", Adet, 1, 10);
            CorePlugin.AyarEkle(ModulAdi, "Pencere Tusu", "Modulun kendi penceresini acar/kapatir.", PencereTusu);
        }

        private void Update()
        {
            if (Input.GetKeyDown(PencereTusu.Value)) CorePlugin.HariciPencereAcik = !CorePlugin.HariciPencereAcik;
        }
    }

    /// <summary>
    /// The loader, Unity and the game: the plug-ins loaded, the game's objects, and the frames.
    /// </summary>
    public class Oyun
    {
        public readonly GameObject Cekirdek, Modul, OyuncuNesnesi, Kamera;
        public readonly ObjectDB Veritabani;

        public Oyun(string esyaDosyasi)
        {
            Cekirdek = new GameObject("CorePlugin");
            Cekirdek.AddComponent<CorePlugin>();
            Cekirdek.SendMessage("Awake");
            Modul = new GameObject("OrnekModul");
            Modul.AddComponent<OrnekModul>();
            Modul.SendMessage("Awake");

            OyuncuNesnesi = new GameObject("Player");
            Player.m_localPlayer = OyuncuNesnesi.AddComponent<Player>();
            OyuncuNesnesi.AddComponent<PlayerController>();
            Kamera = new GameObject("GameCamera");
            Kamera.AddComponent<GameCamera>();

            Veritabani = new GameObject("ObjectDB").AddComponent<ObjectDB>();
            foreach (string satir in File.ReadAllLines(esyaDosyasi))
            {
                string[] parcalar = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parcalar.Length < 3) continue;
                GameObject esya = new GameObject(parcalar[0]);
                ItemDrop.ItemData veri = esya.AddComponent<ItemDrop>().m_itemData;
                veri.m_dropPrefab = esya;
                veri.m_shared.m_name = parcalar[1];
                veri.m_shared.m_itemType = Enum.Parse<ItemDrop.ItemData.ItemType>(parcalar[2]);
                if (parcalar.Length > 3) veri.m_shared.m_food = float.Parse(parcalar[3], CultureInfo.InvariantCulture);
                Veritabani.m_items.Add(esya);
            }
            Veritabani.gameObject.SendMessage("Awake");
        }

        /// <summary>
        /// One frame: the keys down and the left click, Update of both plug-ins, the game's methods,
        /// OnGUI of both plug-ins, then the cursor's state.
        /// </summary>
        public void Kare(Vector2? tiklama, params KeyCode[] tuslar)
        {
            Input.SetFrame(tiklama, tuslar);
            Cekirdek.SendMessage("Update");
            Modul.SendMessage("Update");
            OyuncuNesnesi.SendMessage("FixedUpdate");
            Kamera.SendMessage("LateUpdate");
            Player.m_localPlayer.SetMouseLook(Vector2.zero);
            Cekirdek.SendMessage("OnGUI");
            Modul.SendMessage("OnGUI");
            Console.WriteLine($"Cursor: {Cursor.lockState}, visible {Cursor.visible}");
        }

        /// <summary>
        /// As another module would: each item's prefab name with its category.
        /// </summary>
        public void EsyalariYaz()
        {
            foreach (GameObject esya in Veritabani.m_items)
                Console.WriteLine($"{esya.name}: {EsyaKategorileri.KategoriAdi(EsyaKategorileri.KategoriBul(esya.GetComponent<ItemDrop>().m_itemData))}");
        }

        public static void Main(string[] args)
        {
            Paths.ConfigPath = Path.GetFullPath(args.Length > 0 ? args[0] : "config");
            Directory.CreateDirectory(Paths.ConfigPath);
            Oyun oyun = new Oyun(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "items.txt"));

            string satir;
            while ((satir = Console.ReadLine()) != null && satir.Trim() != "quit")
            {
                string[] parcalar = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string komut = parcalar.Length > 0 ? parcalar[0] : "frame";
                if (komut == "frame" && parcalar.Length <= 1) oyun.Kare(null);
                else if (komut == "items" && parcalar.Length == 1) oyun.EsyalariYaz();
                else if (komut == "press" && parcalar.Length == 2 && Enum.TryParse(parcalar[1], out KeyCode tus) && Enum.IsDefined(tus)) oyun.Kare(null, tus);
                else if (komut == "click" && parcalar.Length == 3 && float.TryParse(parcalar[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                         && float.TryParse(parcalar[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) oyun.Kare(new Vector2(x, y));
                else Console.WriteLine("usage: press KEY | click X Y | frame | (empty line) | items | quit");
            }
        }
    }
}
