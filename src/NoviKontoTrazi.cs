using System;
using System.Data;

namespace Altetro
{
  /// <summary>
  /// Search dialog over activity classifications. The last chosen row position is kept in srchPos,
  /// so the next opening starts at that row.
  /// </summary>
  public class NoviKontoTrazi : BaseTrazi
  {
    TKlasifi tk;  /// klasifikacije
    static public int srchPos; 
    public NoviKontoTrazi()
    {
      tk = new TKlasifi();
      tk.Da.Fill(tk.Table);
      Dv = new DataView(tk.Table);
      SortIndex=0;

      StartPos = srchPos;
      Naslov.Text = "Pretraga aktivnosti";  
      Grid.DataSource = Dv;
      Grid.ColArray = new string[] {"OZNAKA","NAZIV"};
    }// T Kon

    public static string Run()
    { 
      NoviKontoTrazi form = new NoviKontoTrazi();
      form.Novi=false;   // kako se ne bi pojavila poruka da je šifra prazna 
      form.ShowDialog();
      return form.RetValue;
    }

    protected override void BaseTrazi_Closed(object sender, EventArgs e)  // prenos dijela šifre
    {
      // Appends a dot, the chosen row's ID_D and ":" with its NAZIV (the "code:description" that
      // KontoId splits) to whatever RetValue already holds; nothing when no row was chosen or the
      // view is empty. StartPos indexes Dv, so it must stay within the view's rows.
      if (RetValue == "" || Dv.Count == 0) return;
      RetValue += "." + Dv[StartPos]["ID_D"].ToString() + ":" + Dv[StartPos]["NAZIV"].ToString();
      srchPos = StartPos;
    }
  }  // End NoviKontoTrazi
} // End Altetro Namespace
