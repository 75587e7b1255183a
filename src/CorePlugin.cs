/*
 * Provides an in-game IMGUI settings window that other code fills by registering BepInEx config
 * entries, and sorts game items into fifteen numbered categories. CorePlugin.Awake binds the menu
 * key, registers it as an entry and applies the Harmony patches of both classes. Update toggles
 * the window and captures a new key while a key entry waits, and OnGUI draws one tab per module
 * name and one control per entry. While either window is open, three prefixes suspend mouse
 * capture, PlayerController.FixedUpdate and mouse look. EsyaKategorileri builds a case-insensitive
 * name-to-category table when ObjectDB awakes, then either writes it to a text file or loads
 * overrides from that file, and KategoriBul answers lookups from the table, falling back to
 * keyword rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace GalvaDex
{
    /// <summary>
    /// BepInEx loads this component as a plugin from the three constants below; ModGUID also names
    /// the Harmony instance created in Awake.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class CorePlugin : BaseUnityPlugin
    {
        public const string ModGUID = "com.dorvovik.core";
        public const string ModName = "GalvaDex";
        public const string ModVersion = "1.2.1";
        /// <summary>
        /// Set in Awake to the loaded plugin component so static code can reach it.
        /// </summary>
        public static CorePlugin Instance;

        /// <summary>
        /// Update reads Value every frame, so a key changed from the window takes effect on the
        /// next frame.
        /// </summary>
        public static ConfigEntry<KeyCode> MenuTusu;
        /// <summary>
        /// Set by other code that opens its own window; HerhangiPencereAcikMi ORs it with menuAcik,
        /// so the same input blocking applies to both windows.
        /// </summary>
        public static bool HariciPencereAcik = false;

        private static bool menuAcik = false;
        /// <summary>
        /// Index into the distinct module list built in OnGUI; reset to 0 there when it falls out
        /// of range.
        /// </summary>
        private static int seciliSekme = 0;
        /// <summary>
        /// Shared by all tabs and not reset when the tab changes.
        /// </summary>
        private static Vector2 kaydirmaPozisyonu = Vector2.zero;
        /// <summary>
        /// The key entry waiting for a key press. It is only assigned inside the KeyCode branch of
        /// OnGUI, which keeps the cast in Update valid. Escape, the menu key, a tab change, the
        /// close button or a captured key clear it.
        /// </summary>
        private static AyarKaydi bekleyenTusKaydi = null;
        /// <summary>
        /// Registration order sets both tab order and row order in the window.
        /// </summary>
        private static readonly List<AyarKaydi> tumAyarlar = new List<AyarKaydi>();

        /// <summary>
        /// One registered setting. OnGUI picks the control from the runtime type of Config.
        /// MinDeger and MaxDeger are filled only by the float and int overloads and bound the
        /// slider.
        /// </summary>
        public class AyarKaydi
        {
            public string ModulAdi;
            public string Etiket;
            public string Aciklama;
            public ConfigEntryBase Config;
            public float MinDeger;
            public float MaxDeger;
        }

        private void Awake()
        {
            Instance = this;
            // Section "Genel", key "MenuTusu", default F1.
            MenuTusu = Config.Bind("Genel", "MenuTusu", KeyCode.F1, "Dorvovik Mod Ayar Penceresini acip kapatma tusu");
            // Registered like any other entry, so the menu key itself can be rebound from the
            // window.
            AyarEkle("Core Ayarlari", "Ayar Menusu Tusu", "Oyun ici ayar penceresini acar/kapatir.", MenuTusu);

            Harmony harmony = new Harmony(ModGUID);
            // PatchAll(Type) applies the attribute-marked patch methods declared in that class, so
            // the three prefixes here and the ObjectDB postfix below are installed.
            harmony.PatchAll(typeof(CorePlugin));
            harmony.PatchAll(typeof(EsyaKategorileri));
        }

        /// <summary>
        /// Every call to the three prefixes below consults this.
        /// </summary>
        public static bool HerhangiPencereAcikMi()
        {
            return menuAcik || HariciPencereAcik;
        }

        /// <summary>
        /// Returning false skips the original UpdateMouseCapture. The cursor is forced free and
        /// visible on every call while a window is open; returning true lets the game run its own
        /// logic.
        /// </summary>
        [HarmonyPatch(typeof(GameCamera), "UpdateMouseCapture")]
        [HarmonyPrefix]
        private static bool FareKilidiniAc()
        {
            if (HerhangiPencereAcikMi())
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Skipping the original FixedUpdate keeps the character from acting on input while a
        /// window is open.
        /// </summary>
        [HarmonyPatch(typeof(PlayerController), "FixedUpdate")]
        [HarmonyPrefix]
        private static bool KarakterKontrolunuDurdur()
        {
            return !HerhangiPencereAcikMi();
        }

        /// <summary>
        /// Skipping SetMouseLook keeps the camera still while the mouse is used in the window.
        /// </summary>
        [HarmonyPatch(typeof(Player), "SetMouseLook")]
        [HarmonyPrefix]
        private static bool KameraDonusunuDurdur()
        {
            return !HerhangiPencereAcikMi();
        }

        /// <summary>
        /// Each typed overload admits only bool, KeyCode, float or int entries, matching the four
        /// branches in OnGUI. Entries with the same modulAdi share a tab. Duplicates are not
        /// checked, so registering an entry twice shows it twice.
        /// </summary>
        public static void AyarEkle(string modulAdi, string etiket, string aciklama, ConfigEntry<bool> config)
        {
            tumAyarlar.Add(new AyarKaydi { ModulAdi = modulAdi, Etiket = etiket, Aciklama = aciklama, Config = config });
        }

        public static void AyarEkle(string modulAdi, string etiket, string aciklama, ConfigEntry<KeyCode> config)
        {
            tumAyarlar.Add(new AyarKaydi { ModulAdi = modulAdi, Etiket = etiket, Aciklama = aciklama, Config = config });
        }

        public static void AyarEkle(string modulAdi, string etiket, string aciklama, ConfigEntry<float> config, float min, float max)
        {
            tumAyarlar.Add(new AyarKaydi { ModulAdi = modulAdi, Etiket = etiket, Aciklama = aciklama, Config = config, MinDeger = min, MaxDeger = max });
        }

        /// <summary>
        /// The int bounds are stored as float; OnGUI rounds the slider result back with
        /// Mathf.RoundToInt.
        /// </summary>
        public static void AyarEkle(string modulAdi, string etiket, string aciklama, ConfigEntry<int> config, int min, int max)
        {
            tumAyarlar.Add(new AyarKaydi { ModulAdi = modulAdi, Etiket = etiket, Aciklama = aciklama, Config = config, MinDeger = min, MaxDeger = max });
        }

        private void Update()
        {
            // While a key capture is pending, the menu key only cancels it and the window stays
            // open; otherwise it toggles the window.
            if (Input.GetKeyDown(MenuTusu.Value))
            {
                // The early return keeps the cancelling press from being captured below. It also
                // means the current menu key can never be assigned by capture.
                if (bekleyenTusKaydi != null) { bekleyenTusKaydi = null; return; }
                menuAcik = !menuAcik;
            }

            // The anyKeyDown check avoids scanning every KeyCode value on frames with no new
            // press.
            if (menuAcik && bekleyenTusKaydi != null && Input.anyKeyDown)
            {
                // Scans the values in enum order; the first one pressed this frame is taken.
                foreach (KeyCode tus in Enum.GetValues(typeof(KeyCode)))
                {
                    // None is not a real key. Left and right mouse buttons are excluded, so they
                    // can never be bound.
                    if (tus == KeyCode.None || tus == KeyCode.Mouse0 || tus == KeyCode.Mouse1) continue;
                    if (Input.GetKeyDown(tus))
                    {
                        // Escape cancels the capture and leaves the old value unchanged.
                        if (tus == KeyCode.Escape) { bekleyenTusKaydi = null; break; }
                        ((ConfigEntry<KeyCode>)bekleyenTusKaydi.Config).Value = tus;
                        bekleyenTusKaydi = null;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Created once on the first draw and reused on every later frame.
        /// </summary>
        private static Texture2D arkaPlanDoku, baslikDoku, sekmeAktifDoku, sekmePasifDoku;

        /// <summary>
        /// A 1x1 texture of one color, which DrawTexture stretches over any rectangle. Apply
        /// uploads the changed pixel so it can be drawn.
        /// </summary>
        private static Texture2D DokuOlustur(Color renk)
        {
            Texture2D doku = new Texture2D(1, 1);
            doku.SetPixel(0, 0, renk);
            doku.Apply();
            return doku;
        }

        /// <summary>
        /// Immediate-mode GUI that Unity may call several times per frame, once for each GUI event.
        /// Controls write their results straight back into the config entries.
        /// </summary>
        private void OnGUI()
        {
            if (!menuAcik) return;

            // A lower depth draws this GUI over other OnGUI scripts with a higher depth.
            GUI.depth = -100;
            // One null check stands for all four textures because they are created together.
            if (arkaPlanDoku == null)
            {
                arkaPlanDoku = DokuOlustur(new Color(0.1f, 0.11f, 0.14f, 0.96f));
                baslikDoku = DokuOlustur(new Color(0.16f, 0.22f, 0.32f, 1f));
                sekmeAktifDoku = DokuOlustur(new Color(0.85f, 0.55f, 0.15f, 1f));
                sekmePasifDoku = DokuOlustur(new Color(0.18f, 0.20f, 0.25f, 1f));
            }

            float pencereGenisligi = 760f;
            float pencereYuksekligi = 530f;
            // Centers the window. For example, on a 1920x1080 screen X = (1920-760)/2 = 580 and Y
            // = (1080-530)/2 = 275.
            float pencereX = (Screen.width - pencereGenisligi) / 2f;
            float pencereY = (Screen.height - pencereYuksekligi) / 2f;

            GUI.DrawTexture(new Rect(pencereX, pencereY, pencereGenisligi, pencereYuksekligi), arkaPlanDoku);
            GUI.DrawTexture(new Rect(pencereX, pencereY, pencereGenisligi, 42f), baslikDoku);

            GUIStyle baslikStil = new GUIStyle(GUI.skin.label) { fontSize = 16, fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleLeft };
            baslikStil.normal.textColor = new Color(1f, 0.85f, 0.45f);
            GUI.Label(new Rect(pencereX + 15f, pencereY + 5f, 550f, 32f), "DORVOVIK MOD PAKETI - KONTROL MERKEZI (F1)", baslikStil);

            // Clearing the pending capture keeps the window from reopening in capture mode.
            if (GUI.Button(new Rect(pencereX + pencereGenisligi - 85f, pencereY + 7f, 70f, 28f), "KAPAT"))
            {
                menuAcik = false;
                bekleyenTusKaydi = null;
            }

            // Distinct keeps the first-seen order, so tabs follow registration order.
            List<string> moduller = tumAyarlar.Select(a => a.ModulAdi).Distinct().ToList();
            // With nothing registered, only the frame, title and close button are drawn.
            if (moduller.Count == 0) return;
            // Keeps the index valid before it is used at moduller[seciliSekme].
            if (seciliSekme >= moduller.Count) seciliSekme = 0;

            float solPanelGen = 210f;
            for (int i = 0; i < moduller.Count; i++)
            {
                // Tabs are 28 px tall and start 32 px apart, 52 px below the window top. The third
                // tab (i = 2) sits at pencereY + 116.
                Rect sekmeAlani = new Rect(pencereX + 10f, pencereY + 52f + (i * 32), solPanelGen, 28f);
                GUI.DrawTexture(sekmeAlani, i == seciliSekme ? sekmeAktifDoku : sekmePasifDoku);
                GUIStyle sekmeStil = new GUIStyle(GUI.skin.label) { fontSize = 12, fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleLeft };
                sekmeStil.normal.textColor = (i == seciliSekme) ? Color.black : Color.white;
                // A label style on the button lets the colored texture drawn behind it show
                // through. Switching tabs also drops any pending key capture.
                if (GUI.Button(sekmeAlani, "  " + moduller[i], sekmeStil))
                {
                    seciliSekme = i;
                    bekleyenTusKaydi = null;
                }
            }

            // Reload button at the bottom of the left panel. DosyadanYukle only adds or overwrites
            // entries, so a line deleted from the file keeps its current value until the table is
            // rebuilt on the next ObjectDB Awake.
            if (GUI.Button(new Rect(pencereX + 10f, pencereY + pencereYuksekligi - 40f, solPanelGen, 30f), "Esya Listesini Yenile"))
            {
                EsyaKategorileri.DosyadanYukle();
                // The null-conditional call sends no message when there is no local player.
                Player.m_localPlayer?.Message(MessageHud.MessageType.Center, "Dorvovik_EsyaListesi.txt dosyadan yenilendi!");
            }

            string aktifModul = moduller[seciliSekme];
            List<AyarKaydi> seciliModulAyarlari = tumAyarlar.Where(a => a.ModulAdi == aktifModul).ToList();

            Rect sagPanelAlani = new Rect(pencereX + solPanelGen + 25f, pencereY + 52f, pencereGenisligi - solPanelGen - 35f, pencereYuksekligi - 65f);
            // Content height is 68 px per row; 5 entries give 340 px, and the view scrolls once
            // this exceeds the 465 px panel. The 20 px width reduction leaves room for the
            // vertical scrollbar.
            kaydirmaPozisyonu = GUI.BeginScrollView(sagPanelAlani, kaydirmaPozisyonu, new Rect(0, 0, sagPanelAlani.width - 20f, seciliModulAyarlari.Count * 68));

            GUIStyle ayarEtiketi = new GUIStyle(GUI.skin.label) { fontSize = 13, fontStyle = FontStyle.Bold };
            ayarEtiketi.normal.textColor = Color.white;
            GUIStyle ayarAciklamasi = new GUIStyle(GUI.skin.label) { fontSize = 11 };
            ayarAciklamasi.normal.textColor = new Color(0.75f, 0.78f, 0.82f);

            for (int i = 0; i < seciliModulAyarlari.Count; i++)
            {
                AyarKaydi ayar = seciliModulAyarlari[i];
                // Row position in scroll-content coordinates, not window coordinates.
                float yPos = (i * 68);

                GUI.Label(new Rect(5f, yPos, 320f, 22f), ayar.Etiket, ayarEtiketi);
                GUI.Label(new Rect(5f, yPos + 20f, 320f, 36f), ayar.Aciklama, ayarAciklamasi);

                Rect kontrolAlani = new Rect(335f, yPos + 12f, 165f, 28f);
                // Only these four config types get a control, which matches the four AyarEkle
                // overloads.
                if (ayar.Config is ConfigEntry<bool> boolConfig)
                {
                    bool yeniDeger = GUI.Toggle(kontrolAlani, boolConfig.Value, boolConfig.Value ? "  AKTIF" : "  KAPALI");
                    // The entry is written only on change, not on every OnGUI call.
                    if (yeniDeger != boolConfig.Value) boolConfig.Value = yeniDeger;
                }
                else if (ayar.Config is ConfigEntry<KeyCode> keyConfig)
                {
                    // Reference equality identifies the row waiting for a key. Clicking that row
                    // again cancels the capture.
                    bool tusBekliyor = (bekleyenTusKaydi == ayar);
                    if (GUI.Button(kontrolAlani, tusBekliyor ? "[ TUSA BASIN... ]" : $"[ {keyConfig.Value} ]"))
                        bekleyenTusKaydi = tusBekliyor ? null : ayar;
                }
                else if (ayar.Config is ConfigEntry<float> floatConfig)
                {
                    GUI.Label(new Rect(335f, yPos - 2f, 165f, 20f), $"Deger: {floatConfig.Value:0.0000}");
                    float yeniDeger = GUI.HorizontalSlider(new Rect(335f, yPos + 20f, 165f, 20f), floatConfig.Value, ayar.MinDeger, ayar.MaxDeger);
                    // Writes only when the slider moved by more than 0.0001, and stores the value
                    // rounded to 4 decimals. For example, a slider value of 0.123456 is stored as
                    // 0.1235.
                    if (Mathf.Abs(yeniDeger - floatConfig.Value) > 0.0001f) floatConfig.Value = (float)Math.Round(yeniDeger, 4);
                }
                else if (ayar.Config is ConfigEntry<int> intConfig)
                {
                    GUI.Label(new Rect(335f, yPos - 2f, 165f, 20f), $"Deger: {intConfig.Value}");
                    // The slider works in float and the result is rounded to an int. For example,
                    // 2.6 becomes 3.
                    int yeniDeger = Mathf.RoundToInt(GUI.HorizontalSlider(new Rect(335f, yPos + 20f, 165f, 20f), intConfig.Value, ayar.MinDeger, ayar.MaxDeger));
                    if (yeniDeger != intConfig.Value) intConfig.Value = yeniDeger;
                }
            }
            // Must pair with the BeginScrollView call above.
            GUI.EndScrollView();
        }
    }

    public static class EsyaKategorileri
    {
        /// <summary>
        /// Keys come from two sources, prefab names and shared m_name tokens. Lookups ignore case,
        /// so file lines with different casing still match.
        /// </summary>
        private static readonly Dictionary<string, int> TamSozluk = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The item list file lives in the BepInEx config folder.
        /// </summary>
        private static string DosyaYolu => Path.Combine(Paths.ConfigPath, "Dorvovik_EsyaListesi.txt");

        [HarmonyPatch(typeof(ObjectDB), "Awake")]
        [HarmonyPostfix]
        private static void TumEsyalariTanimlaVeDosyala(ObjectDB __instance)
        {
            // Returns before Clear when there are no items, so the existing table is kept.
            if (__instance == null || __instance.m_items == null || __instance.m_items.Count == 0) return;

            // Clear makes each ObjectDB Awake rebuild the table from scratch: defaults first, then
            // file overrides.
            TamSozluk.Clear();

            Dictionary<int, List<string>> kategoriDagilimi = new Dictionary<int, List<string>>();
            // Buckets 1 to 15 are created up front. VarsayilanKategoriHesapla only returns values
            // in that range, so the indexing below always finds a bucket.
            for (int i = 1; i <= 15; i++) kategoriDagilimi[i] = new List<string>();

            foreach (GameObject obj in __instance.m_items)
            {
                if (obj == null) continue;
                ItemDrop item = obj.GetComponent<ItemDrop>();
                // Objects without ItemDrop data have no category and are skipped.
                if (item == null || item.m_itemData == null || item.m_itemData.m_shared == null) continue;

                string prefabAdi = obj.name;
                int hesaplananKategori = VarsayilanKategoriHesapla(prefabAdi, item.m_itemData);

                // Both the prefab name and the shared name map to the same category.
                TamSozluk[prefabAdi] = hesaplananKategori;
                if (!string.IsNullOrEmpty(item.m_itemData.m_shared.m_name))
                    TamSozluk[item.m_itemData.m_shared.m_name] = hesaplananKategori;

                // The file records prefab names only, as "Name = n" lines.
                kategoriDagilimi[hesaplananKategori].Add($"{prefabAdi} = {hesaplananKategori}");
            }

            // The file is written only when absent, so edits to an existing file are never
            // overwritten.
            if (!File.Exists(DosyaYolu))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("# DORVOVIK AKILLI SANDIK - TAM ESYA SOZLUGU (670+ ESYA)");
                sb.AppendLine("# Herhangi bir esyanin sandik numarasini (1-15) degistirip oyunda F1 -> 'Esya Listesini Yenile' tusuna basabilirsiniz.");
                sb.AppendLine();

                for (int k = 1; k <= 15; k++)
                {
                    sb.AppendLine($"### {KategoriAdi(k)} ###");
                    // Each heading comes from KategoriAdi and its items are sorted alphabetically.
                    // The heading lines start with #, so DosyadanYukle skips them.
                    foreach (string satir in kategoriDagilimi[k].OrderBy(x => x)) sb.AppendLine(satir);
                    sb.AppendLine();
                }
                File.WriteAllText(DosyaYolu, sb.ToString(), Encoding.UTF8);
            }
            else
            {
                // With an existing file, its values replace the defaults just computed.
                DosyadanYukle();
            }
        }

        public static void DosyadanYukle()
        {
            if (!File.Exists(DosyaYolu)) return;
            foreach (string satir in File.ReadAllLines(DosyaYolu, Encoding.UTF8))
            {
                string temizSatir = satir.Trim();
                // Skips blank lines, comments and the "###" headings.
                if (string.IsNullOrEmpty(temizSatir) || temizSatir.StartsWith("#")) continue;
                int esitIndex = temizSatir.IndexOf('=');
                // An index of -1 (no '=') or 0 (empty key) rejects the line.
                if (esitIndex <= 0) continue;

                string anahtar = temizSatir.Substring(0, esitIndex).Trim();
                // Text after '#' in the value is treated as a comment. For example, "Wood = 3 #
                // note" gives the key "Wood" and the value 3.
                string degerStr = temizSatir.Substring(esitIndex + 1).Split('#')[0].Trim();
                // Non-numbers and values outside 1 to 15 are ignored, and that key keeps its
                // earlier value.
                if (int.TryParse(degerStr, out int kategoriNo) && kategoriNo >= 1 && kategoriNo <= 15)
                    TamSozluk[anahtar] = kategoriNo;
            }
        }

        public static int KategoriBul(ItemDrop.ItemData item)
        {
            // A null item or null shared data falls into category 5.
            if (item == null || item.m_shared == null) return 5;

            // The prefab name is tried first; file lines use prefab names.
            if (item.m_dropPrefab != null && TamSozluk.TryGetValue(item.m_dropPrefab.name, out int sonucPrefab))
                return sonucPrefab;

            if (!string.IsNullOrEmpty(item.m_shared.m_name) && TamSozluk.TryGetValue(item.m_shared.m_name, out int sonucIsim))
                return sonucIsim;

            // The fallback is computed on each call and is not stored in the table.
            return VarsayilanKategoriHesapla(item.m_dropPrefab != null ? item.m_dropPrefab.name : "", item);
        }

        /// <summary>
        /// Rules are tested in order and the first match wins, so moving a rule changes results.
        /// The lowered prefab and shared names are joined with a space, so a keyword can match in
        /// either name.
        /// </summary>
        private static int VarsayilanKategoriHesapla(string prefabAdi, ItemDrop.ItemData item)
        {
            string nameLower = (prefabAdi ?? "").ToLowerInvariant();
            string sharedNameLower = (item.m_shared.m_name ?? "").ToLowerInvariant();
            string combined = nameLower + " " + sharedNameLower;
            ItemDrop.ItemData.ItemType type = item.m_shared.m_itemType;

            // Trophies go to 12 by item type or by name.
            if (type == ItemDrop.ItemData.ItemType.Trophy || combined.Contains("trophy")) return 12;

            // Boss and dungeon items go to 6. This rule runs before the seed rule, so
            // "ancientseed" lands here.
            if (combined.Contains("surtlingcore") || combined.Contains("surtling_core") || combined.Contains("blackcore") || combined.Contains("black_core") || 
                combined.Contains("frostcore") || combined.Contains("moltencore") || combined.Contains("shieldcore") || combined.Contains("dragontear") || 
                combined.Contains("dragon_tear") || combined.Contains("ancientseed") || combined.Contains("ancient_seed") || combined.Contains("witheredbone") || 
                combined.Contains("withered_bone") || combined.Contains("cryptkey") || combined.Contains("crypt_key") || combined.Contains("wishbone") || 
                combined.Contains("totem") || combined.Contains("dvergrkey") || combined.Contains("dvergr_key") || combined.Contains("bellfragment") || 
                combined.Contains("bell_fragment") || combined.Contains("hardantler") || combined.Contains("hard_antler") || combined.Contains("dragonegg") || 
                combined.Contains("dragon_egg") || combined.Contains("softtissue") || combined.Contains("soft_tissue") || sharedNameLower == "$item_eitr" || 
                nameLower == "eitr" || combined.Contains("dvergrneedle") || combined.Contains("mechanicalspring") || combined.Contains("celestialfeather") || 
                nameLower == "bell" || combined.Contains("faderdrop") || combined.Contains("faderember") || combined.Contains("queendrop") || 
                combined.Contains("yagluthdrop") || combined.Contains("frozenkingdrop") || combined.Contains("bloodgoldkey") || nameLower == "wisp" || 
                combined.Contains("dyrnwyn") || combined.Contains("runetile") || combined.Contains("vegvisirshard") || combined.Contains("ectoplasm") ||
                combined.Contains("voidplasm") || combined.Contains("orbfrostfire") || combined.Contains("orbthunderblood") || combined.Contains("frozenfuel")) return 6;

            // Equipment item types and equipment keywords go to 11. Names starting with "hair" but
            // containing "bundle" are excluded, so hair bundles reach the "hairbundle" check in
            // rule 4.
            if (type == ItemDrop.ItemData.ItemType.OneHandedWeapon || type == ItemDrop.ItemData.ItemType.TwoHandedWeapon || type == ItemDrop.ItemData.ItemType.TwoHandedWeaponLeft || 
                type == ItemDrop.ItemData.ItemType.Bow || type == ItemDrop.ItemData.ItemType.Shield || type == ItemDrop.ItemData.ItemType.Helmet || 
                type == ItemDrop.ItemData.ItemType.Chest || type == ItemDrop.ItemData.ItemType.Legs || type == ItemDrop.ItemData.ItemType.Shoulder || 
                type == ItemDrop.ItemData.ItemType.Utility || type == ItemDrop.ItemData.ItemType.Tool || type == ItemDrop.ItemData.ItemType.Ammo || 
                type == ItemDrop.ItemData.ItemType.Torch || combined.Contains("bomb") || combined.Contains("bait") || 
                combined.Contains("fishingrod") || combined.Contains("servingtray") || combined.Contains("turretbolt") || combined.Contains("catapult_ammo") || 
                combined.Contains("trinket") || combined.Contains("saddle") || combined.Contains("glowworm") || nameLower.StartsWith("beard") || 
                (nameLower.StartsWith("hair") && !nameLower.Contains("bundle"))) return 11;

            // Seeds go to 10, except names containing "ancient".
            if ((combined.Contains("seed") && !combined.Contains("ancient")) || combined.Contains("acorn") || combined.Contains("cone") || combined.Contains("sapling")) return 10;

            // Coins, gems and trader goods go to 15.
            if (combined.Contains("coin") || nameLower == "gold" || combined.Contains("ruby") || combined.Contains("amber") || combined.Contains("pearl") || 
                combined.Contains("necklace") || combined.Contains("gemstone") || combined.Contains("hildir") || combined.Contains("ymir") || 
                combined.Contains("crown") || combined.Contains("goblet") || combined.Contains("yule") || combined.Contains("jackoturnip") || 
                combined.Contains("barberkit")) return 15;

            // Processed crafting materials go to 14.
            if (combined.Contains("nail") || combined.Contains("chain") || combined.Contains("resin") || combined.Contains("tar") || combined.Contains("thread") || 
                combined.Contains("jute") || combined.Contains("mold") || combined.Contains("upgrader") || combined.Contains("candlewick") || 
                combined.Contains("barrelrings") || combined.Contains("ceramicplate") || combined.Contains("scythehandle") || combined.Contains("fireworks") || 
                combined.Contains("axehead") || nameLower == "hook" || nameLower == "ironpit" || combined.Contains("pot_shard") || combined.Contains("blobvial")) return 14;

            // Meads and potions go to 13. Names containing "meadows" are excluded.
            if ((combined.Contains("mead") && !combined.Contains("meadows")) || combined.Contains("potion") || combined.Contains("wine") || 
                combined.Contains("lingondricka") || combined.Contains("healthupgrade") || combined.Contains("staminaupgrade")) return 13;

            // Cooked dishes go to 9. Names containing "uncooked" or "dough" are excluded, and they
            // fall through to rule 8, which lists both.
            if ((!combined.Contains("uncooked") && !combined.Contains("dough")) && 
                (combined.Contains("cooked") || combined.Contains("stew") || combined.Contains("soup") || combined.Contains("pie") || combined.Contains("bread") || 
                combined.Contains("jerky") || combined.Contains("jam") || combined.Contains("pudding") || combined.Contains("salad") || combined.Contains("wrap") || 
                combined.Contains("omelette") || combined.Contains("platter") || combined.Contains("roasted") || combined.Contains("mash") || combined.Contains("feast") || 
                combined.Contains("aspic") || combined.Contains("supreme") || combined.Contains("sausages") || combined.Contains("bloodpudding") || combined.Contains("eyescream") || 
                combined.Contains("shocklatesmoothie") || combined.Contains("mincemeatsauce") || combined.Contains("porridge") || combined.Contains("stuffedshroom") || 
                combined.Contains("grilled") || combined.Contains("skewer") || combined.Contains("kebab") || combined.Contains("smoked") || combined.Contains("pancake") || 
                combined.Contains("cupcake") || combined.Contains("chips") || combined.Contains("marmalade") || combined.Contains("bakedpoteitr") || 
                combined.Contains("pulledbear") || combined.Contains("greens") || combined.Contains("shroomshake") || combined.Contains("medley") || combined.Contains("broth"))) return 9;

            // Berries, mushrooms and plants go to 7.
            if (combined.Contains("raspberry") || combined.Contains("blueberr") || combined.Contains("cloudberry") || combined.Contains("vineberry") || 
                combined.Contains("lingonberry") || combined.Contains("pukeberries") || combined.Contains("berry") || combined.Contains("mushroom") || 
                combined.Contains("thistle") || combined.Contains("dandelion") || combined.Contains("honey") || combined.Contains("smokepuff") || 
                combined.Contains("jotunpuffs") || combined.Contains("magecap") || combined.Contains("fiddlehead") || nameLower == "queenbee" || nameLower == "sap" || 
                nameLower == "royaljelly" || combined.Contains("barkabranch") || nameLower == "root" || combined.Contains("writhanroots") || combined.Contains("fragrantbundle")) return 7;

            // Raw food goes to 8. The consumable-with-food test catches remaining edible items
            // that no keyword matched.
            if (combined.Contains("spice") || combined.Contains("meat") || combined.Contains("fish") || combined.Contains("carrot") || combined.Contains("turnip") || 
                combined.Contains("onion") || combined.Contains("barley") || combined.Contains("flax") || combined.Contains("oat") || combined.Contains("kale") || 
                combined.Contains("poteitr") || combined.Contains("flour") || combined.Contains("dough") || combined.Contains("egg") || combined.Contains("milk") || 
                combined.Contains("yeast") || combined.Contains("vinegar") || combined.Contains("pebbles") || combined.Contains("seaweed") || combined.Contains("uncooked") ||
                (type == ItemDrop.ItemData.ItemType.Consumable && item.m_shared.m_food > 0)) return 8;

            // Exact names are required for 3. With an empty shared name, "copperore" does not
            // equal "copper", so it falls through to the "ore" test and gets 2.
            if (sharedNameLower == "$item_coal" || sharedNameLower == "$item_copper" || sharedNameLower == "$item_tin" || 
                sharedNameLower == "$item_bronze" || sharedNameLower == "$item_iron" || sharedNameLower == "$item_silver" || 
                sharedNameLower == "$item_blackmetal" || sharedNameLower == "$item_flametal" || nameLower == "coal" || 
                nameLower == "copper" || nameLower == "tin" || nameLower == "bronze" || nameLower == "iron" || nameLower == "silver" || 
                nameLower == "blackmetal" || nameLower == "flametal" || nameLower == "flametalnew" || combined.Contains("memorialcoal")) return 3;

            // Leather scraps are excluded from the "scrap" test and reach the "leather" test in
            // rule 4.
            if (combined.Contains("stone") || combined.Contains("ore") || (combined.Contains("scrap") && !combined.Contains("leather")) || 
                combined.Contains("flint") || combined.Contains("obsidian") || combined.Contains("blackmarble") || combined.Contains("black_marble") || 
                combined.Contains("crystal") || combined.Contains("grausten") || combined.Contains("sulfur") || nameLower == "ice" || combined.Contains("proustite")) return 2;

            if (combined.Contains("wood") || combined.Contains("roundlog") || combined.Contains("elderbark") || combined.Contains("elder_bark") || 
                combined.Contains("ashwood") || combined.Contains("yggdrasil")) return 1;

            // The last keyword rule, for 4; anything still unmatched falls to 5.
            if (combined.Contains("hide") || combined.Contains("pelt") || combined.Contains("leather") || combined.Contains("feather") || combined.Contains("wolffang") || 
                combined.Contains("wolf_fang") || combined.Contains("scale") || combined.Contains("hare") || combined.Contains("blubber") || combined.Contains("sinew") || 
                combined.Contains("hamstring") || combined.Contains("hairbundle")) return 4;

            return 5;
        }

        /// <summary>
        /// Produces the headings written into the item list file; any number outside 1 to 15
        /// returns the default text.
        /// </summary>
        public static string KategoriAdi(int no)
        {
            switch (no)
            {
                case 1: return "1 - Odunlar";
                case 2: return "2 - Tas ve Ham Cevherler";
                case 3: return "3 - Eritilmis Maden ve Komur";
                case 4: return "4 - Deri ve Hayvan Urunleri";
                case 5: return "5 - Yaratik Parcalari";
                case 6: return "6 - Zindan ve Boss Esyalari";
                case 7: return "7 - Meyveler, Mantarlar ve Bitkiler";
                case 8: return "8 - Cig Et, Balik ve Sebzeler";
                case 9: return "9 - Pismis Yemekler ve Ziyafetler";
                case 10: return "10 - Tohum ve Agac Fideleri";
                case 11: return "11 - Silahlar, Zirhlar ve Aletler";
                case 12: return "12 - Yaratik Kafalari (Trophy)";
                case 13: return "13 - Iksirler ve Saraplar";
                case 14: return "14 - Islenmis Craft Malzemeleri";
                case 15: return "15 - Hazine ve Tuccar Esyalari";
                default: return "Atanmamis (L ile Sec)";
            }
        }
    }
}
