using System.IO;
using BepInEx;
using GalvaDex;
using UnityEngine;
using Xunit;

namespace GalvaDex.Tests
{
    [Collection("CorePlugin")]
    public class YuklemeTestleri
    {
        private static void Yukle() => new GameObject("Dorvovik").AddComponent<CorePlugin>().gameObject.SendMessage("Awake");

        [Fact]
        public void J1_YuklenenEklentiMenuTusunuBaglarVeYamalariUygular()
        {
            Paths.ConfigPath = Directory.CreateTempSubdirectory().FullName;
            string cfg = Path.Combine(Paths.ConfigPath, "com.dorvovik.core.cfg");
            Yukle();
            Assert.Equal(new[] { "[Genel]", "MenuTusu = F1" }, File.ReadAllLines(cfg));

            File.WriteAllText(cfg, "[Genel]\nMenuTusu = F5\n");
            Yukle();
            Assert.Equal(KeyCode.F5, CorePlugin.MenuTusu.Value);

            ObjectDB db = new GameObject("ObjectDB").AddComponent<ObjectDB>();
            db.m_items.Add(new GameObject("Wood"));
            db.m_items[0].AddComponent<ItemDrop>().m_itemData.m_shared.m_name = "$item_wood";
            db.gameObject.SendMessage("Awake");
            Assert.Contains("Wood = 1", File.ReadAllLines(Path.Combine(Paths.ConfigPath, "Dorvovik_EsyaListesi.txt")));
        }
    }
}
