using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RTFDilekce.Tests
{
    /// <summary>
    /// Drives modal forms from a test: a WinForms timer started before the blocking call finds the
    /// form once it is open, runs the test's steps on it and closes it. A failure inside is kept and
    /// thrown again by Bitir, after the blocking call has returned.
    /// </summary>
    internal class FormYardimcisi
    {
        private Exception _Hata;
        private bool _Calisti;

        public static FormYardimcisi Acilinca<T>(Action<T> Islem, Func<T, bool> Uygun = null) where T : Form
        {
            FormYardimcisi yardimci = new FormYardimcisi();
            Timer zamanlayici = new Timer { Interval = 150 };
            zamanlayici.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (Uygun == null || Uygun(f)));
                if (form == null) return;
                zamanlayici.Stop();
                zamanlayici.Dispose();
                try { Islem(form); }
                catch (Exception hata) { yardimci._Hata = hata; }
                finally { yardimci._Calisti = true; form.Close(); }
            };
            zamanlayici.Start();
            return yardimci;
        }

        /// <summary>Closes the next message box and gives its text.</summary>
        public static FormYardimcisi MesajiKapat(Action<string> Metin)
        {
            return Acilinca<Form>(f => Metin(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + " " + Mesaj(f)), f => f.GetType().Name == "MessageBoxForm");
        }

        private static string Mesaj(Form f)
        {
            FieldInfo alan = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return alan == null ? "" : Convert.ToString(alan.GetValue(f));
        }

        public void Bitir()
        {
            if (_Hata != null) throw new Exception("form adımı başarısız", _Hata);
            if (!_Calisti) throw new Exception("beklenen form açılmadı");
        }

        public static T Ozel<T>(object Nesne, string Ad)
        {
            return (T)Nesne.GetType().GetField(Ad, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Nesne);
        }

        public static void Cagir(object Nesne, string Ad)
        {
            Nesne.GetType().GetMethod(Ad, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Nesne, new object[] { null, EventArgs.Empty });
        }
    }
}
