/*
 * Keeps the player's profile in static fields: level, equipped tank, coins, experience and owned
 * tanks. jiazai loads it from isolated storage if a saved profile exists, or else from default XML
 * in the title container, and passes both documents to jzyh for parsing. baocun writes the two
 * documents back in the format jzyh reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.IO.IsolatedStorage;

namespace tankTest.User
{
    public class user
    {
        /// <summary>
        /// 当前出站坦克
        /// </summary>
       public static tankTest.tank.Tank chuzhan;

        public static int dxb = 0;
        /// <summary>
        /// 账户金币
        /// </summary>
        public static int jinbi = 0;

        /// <summary>
        /// 已拥有的坦克
        /// </summary>
        public static List<tankTest.tank.Tank> ytanke = new List<tankTest.tank.Tank>();

        /// <summary>
        /// 等级
        /// </summary>
        public static int dengji = 0;

        public static int dangqianguji = 0;

        public static int jingyan = 0;

        public static void jiazai()
        {
            // Loading runs only while dengji is 0; once jzyh sets a nonzero level, later calls do
            // nothing.
            if (user.dengji == 0)
            {
                
                XDocument xml, xmldk;
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Only the profile file's existence is checked before the owned-tanks file is
                    // opened too; baocun writes the two files together.
                    if (store.FileExists("用户信息\\用户信息.xml" ))
                    {
                       
                        IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream("用户信息\\用户信息.xml", System.IO.FileMode.Open, store);
                        StreamReader sr = new StreamReader(fileStream);
                        xml = XDocument.Parse(sr.ReadToEnd());
                        sr.Dispose();
                        fileStream.Dispose();
                        
                        IsolatedStorageFileStream fileStreamtk = new IsolatedStorageFileStream("用户信息\\当前所拥有的坦克.xml" , System.IO.FileMode.Open, store);
                        StreamReader srt = new StreamReader(fileStreamtk);
                        xmldk = XDocument.Parse(srt.ReadToEnd());
                        srt.Dispose();
                        fileStreamtk.Dispose();
                    }
                    else
                    {
                        xml = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/用户信息/用户信息.xml"));
                        xmldk = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/用户信息/当前所拥有的坦克.xml"));
                    }
                    jzyh(xml, xmldk);
                }
            }
        }

        public static void jzyh(XDocument xml,XDocument xmldk)
        {
            // Elements() on a document yields only the root, and casting an element to string
            // joins the text of all its descendants, so level 3, tank T1, 500 coins and 20
            // experience, saved with commas after all but the last, read as "3,T1,500,20".
            var QUser = from c in xml.Elements() select c;
            var QUserDk = from c in xmldk.Elements() select c;

            foreach (var item in QUser)
            {
                string a = (string)item;
                String[] bb = a.Split(',');

                dengji = int.Parse(bb[0]);
                foreach (tankTest.tank.Tank t in tankTest.tank.Tankxinxi.jtankxinxi())
                {
                    if (t.tankName == bb[1])
                    {
                        // If no catalogue name matches, chuzhan keeps its previous value.
                        chuzhan = t.Clone();
                    }
                }
                jinbi = int.Parse(bb[2]);
                jingyan = int.Parse(bb[3]);
            }

            foreach (var item in QUserDk)
            {
                string a = (string)item;
                String[] bb = a.Split(',');
                // Owned tanks are saved as "T1,T2," so the split also yields a trailing empty
                // piece; each piece adds the matching catalogue object itself, not a clone, and
                // ytanke is appended to without being cleared first.
                for (int i = 0; i < bb.Length; i++)
                {
                    foreach (tankTest.tank.Tank t in tankTest.tank.Tankxinxi.jtankxinxi())
                    {
                        if (t.tankName == bb[i])
                        {
                            ytanke.Add(t);
                        }
                    }
                }
            }
        }

      /// <summary>
      /// Replaces chuzhan with a clone of the catalogue tank that has the same name; chuzhan must
      /// already be set.
      /// </summary>
      public static void chushichuzhan()
      {
          foreach(tankTest.tank.Tank t in tankTest.tank.Tankxinxi.jtankxinxi())
          {
              if (t.tankName == chuzhan.tankName)
              {
                  chuzhan = t.Clone();
              }
          }
      }

      /// <summary>
      /// Builds both documents by string concatenation, creates the folder if needed and overwrites
      /// each file through FileMode.Create; the commas written after the level, tank name, coins
      /// and each owned tank are what jzyh splits on.
      /// </summary>
      public static void baocun()
      {
          using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
          {
              XDocument Densave = XDocument.Parse("<?xml version='1.0' encoding='utf-8' ?>\r\n                                           <用户信息>\r\n                                               <等级>" + dengji.ToString()
                 + ",</等级><当前出战坦克>" + chuzhan.tankName + ",</当前出战坦克><金币>" + jinbi.ToString() + ",</金币><经验>" + jingyan.ToString() + "</经验></用户信息>");
              string a = "<?xml version='1.0' encoding='utf-8' ?><拥有的坦克>";
              foreach(tankTest.tank.Tank t in ytanke)
              {
                  a += "<tank>" + t.tankName + ",</tank>";
              }
              a +="</拥有的坦克>";
              XDocument Densavetk = XDocument.Parse(a);

              if (!store.DirectoryExists("用户信息"))
              {
                  store.CreateDirectory("用户信息");
              }

              using (IsolatedStorageFileStream fileStream = new IsolatedStorageFileStream("用户信息\\用户信息.xml", System.IO.FileMode.Create,  store))
              {
                  StreamWriter sw = new StreamWriter(fileStream);
                  Densave.Save(sw);
                  sw.Dispose();
                  fileStream.Dispose();
              }

              using (IsolatedStorageFileStream fileStreamtk = new IsolatedStorageFileStream("用户信息\\当前所拥有的坦克.xml", System.IO.FileMode.Create, store))
              {
                  StreamWriter swtk = new StreamWriter(fileStreamtk);
                  Densavetk.Save(swtk);
                  swtk.Dispose();
                  fileStreamtk.Dispose();
              }
          }
      }
    }
}
