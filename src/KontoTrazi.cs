/*
 * Account search dialog built on BaseTrazi, listing sifra and opis. The static srchPos carries the
 * search start position from one dialog to the next: the constructor reads it and closing stores
 * it back. Run(TKonto) lets a new code be added through KontoId.AddNew, while Run(DataView) turns
 * that off so a typed code comes back unchanged.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
#endregion

namespace Altetro
{
    public class KontoTrazi : BaseTrazi
    {
        #region Interni Variables
        TKonto tKonto;      //Tbl Konto
        public static int srchPos = 0;
        #endregion

        #region Event handling methods
        public KontoTrazi()
        {
            tKonto = new TKonto();
            Dv = new DataView(tKonto.Table);
            SortIndex = 0;
            StartPos = srchPos;

            this.Naslov.Text = "Pregled konta";
            Grid.DataSource = Dv;
            Grid.ColArray = new[] { "sifra", "opis" };
        }

        public static string Run(TKonto tKonto)
        {
            KontoTrazi UForm = new KontoTrazi();
            // The caller's table replaces the constructor's, so AddNewId adds accounts to it.
            UForm.tKonto = tKonto;
            UForm.Dv = new DataView(tKonto.Table);
            UForm.SortIndex = 0;
            UForm.ShowDialog();
            return UForm.RetValue;
        }

        public static string Run(DataView Konto)
        {
            KontoTrazi UForm = new KontoTrazi();
            UForm.Novi = false;
            UForm.Dv = Konto;
            UForm.ShowDialog();
            return UForm.RetValue;
        }

        protected override void BaseTrazi_Closed(object sender, EventArgs e)
        {
            srchPos = StartPos;
        }
        protected override string AddNewId(string NewId)
        {
            if (Novi) return KontoId.AddNew(tKonto, NewId);
            return NewId;
        }
        #endregion


    }
}
