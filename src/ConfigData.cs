/*
 * Loads, checks and rewrites a one-table XML configuration file that holds per-company settings
 * together with a key and a limit date. The constructor builds the column schema, wraps the table
 * in a DataSet and an unfiltered view, then reads User.CfgFile or, when that file does not exist,
 * fills a first row from the static User fields and writes it. GetCfgData finds the file and
 * compares the stored key with a SHA-1 digest of selected row fields passed through CoDec. It then
 * applies the limit date and copies the row into User through SetUser. SetLimitDate and both
 * CreateDataRow overloads recompute the key after changing fields, so every hashed field must be
 * set before the key column is written.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Altetro
{

  public class ConfigData
  {

    /// <summary>
    /// Holds only USER and is the object ReadXml and WriteXml work on.
    /// </summary>
    private DataSet dataSet;
    public DataTable USER;
    /// <summary>
    /// Unfiltered view over USER; SetUserId binds to it and sets RowFilter on it directly.
    /// </summary>
    public DataView dv;

    public ConfigData(string FileName)
    {
      // The table must exist before the view and the DataSet can refer to it.
      CreateDataTable();

      dv = new DataView(USER);

      dataSet = new DataSet();

      dataSet.Tables.Add(USER);
      
      // An existing file is loaded as is; only a missing file leads to a new row built from User
      // and written straight away.
      if (ReadData())
        return;

      CreateDataRow();
    }

    private void CreateDataTable()
    {
      USER = new DataTable(a.m.꽐꼶());
      string[] ColumnNames = { a.m.꽐꼴(), a.m.꽐꼯(), a.m.꽐꽟(), a.m.꽐꾋(), a.m.꽐꼢(), a.m.꽐꼧(), a.m.꽡꽓(),
                               a.m.꽐꾕(), a.m.꽞꽋(), a.m.꽐꽋(), a.m.꽐꽭(), a.m.꽐꽔(), a.m.꽐꾃(), 
                               a.m.꽐꼲(), a.m.꽐꽖(), a.m.꽐꾏(), a.m.꽐꽨(), a.m.꽐꽇(),
                               a.m.꽐꼹(), a.m.꽐꼻(), a.m.꽐꾄(), a.m.꽐꽹(), a.m.꽐꽈(), a.m.꽐꽑(), a.m.꽐꽜(), a.m.꽐꾇(),
                               a.m.꽐꽕(), a.m.꽐꾝(), a.m.꽐꽀(), a.m.꽐꾌(), a.m.꽐꾔(), a.m.꽐꾈(), a.m.꽐꽌(), a.m.꽐꽾(), a.m.꽐꽘(),
                               a.m.꽐꽬(), a.m.꽐꾚() };
      Data.AddTableColumns(USER, ColumnNames);
    }
    /// <summary>
    /// Returns false without touching the DataSet when the file is missing; otherwise ReadXml loads
    /// its rows into USER.
    /// </summary>
    public bool ReadData()
    {
      FileInfo fi = new FileInfo(User.CfgFile);
      if (!fi.Exists)
        return false;

      dataSet.ReadXml(User.CfgFile);

      return true;
    }

    /// <summary>
    /// Copies each column into User; the numeric columns go through Convert.ToInt16 and the two
    /// flag columns through Convert.ToBoolean, so a DBNull or non-numeric value there throws.
    /// </summary>
    public static bool SetUser(DataRowView row)
    {
      bool rvFlag = false;

      User.DataBase = row[a.m.꼨꾕()].ToString();
      // EarhivaPath reads User.DataBase, so the assignment above must come first.
      User.Earhiva = EarhivaPath();
      User.ImePrograma = row[a.m.꽐꼳()].ToString();
      User.Ime = row[a.m.꽚꼴()].ToString();
      User.Naziv = row[a.m.꼞()].ToString();
      User.Ulica = row[a.m.꽫꽄()].ToString();
      User.Posta = row[a.m.꽷꾗()].ToString();
      User.Grad = row[a.m.꽷꽽()].ToString();
      User.Oib = row[a.m.꾍꼭()].ToString();
      User.MatBroj = row[a.m.꽐꾓()].ToString();
      User.Direktor = row[a.m.꽚꽀()].ToString();
      User.Tel = row[a.m.꼡꽖()].ToString();
      User.Fax = row[a.m.꽚꾌()].ToString();
      User.Email = row[a.m.꽚꾔()].ToString();
      User.MailServer = row[a.m.꽚꾚()].ToString();
      User.Mjesto = row[a.m.꽚꾈()].ToString();
      User.Iban = row[a.m.꽱꽤()].ToString();
      User.DefaultIban = row[a.m.꽚꽾()].ToString();
      User.Hzzo = row[a.m.꽡꽐()].ToString();
      User.MIO = row[a.m.꾐꽹()].ToString();
      User.Porezna = row[a.m.꾆꾜()].ToString();
      User.Opcina = row[a.m.꾍꽖()].ToString();
      User.Zupanija = row[a.m.꽐꽩()].ToString();
      User.Djelatnost = row[a.m.꽊꽱()].ToString();
      User.PdvObracun = Convert.ToInt16(row[a.m.꽚꽘()]);
      User.PdvPeriod = Convert.ToInt16(row[a.m.꽚꽬()]);
      User.RegSud = row[a.m.꽚꽝()].ToString();
      User.RegMBS = row[a.m.꽚꾑()].ToString();
      User.RegKapital = row[a.m.꽚꼟()].ToString();
      User.ImaSkladiste = Convert.ToInt16(row[a.m.꽚꼰()]);
      User.LimitDate = row[a.m.꼨꽔()].ToString();
      User.AutoUpdate = Convert.ToBoolean(row[a.m.꼨꽋()]);
      User.ReadOnly = Convert.ToBoolean(row[a.m.꼨꽭()]);
      User.IspisVirmana = Convert.ToInt16(row[a.m.꽚꼳()]);
      User.Model05 = Convert.ToInt16(row[a.m.꽚꾓()]);
      User.PdfReader = row[a.m.꽚꽩()].ToString();

      return rvFlag;
    }

    /// <summary>
    /// Joins the folder part of User.CfgFile, up to and including its last separator, with the part
    /// of User.DataBase between its last separator and the last occurrence of a second marker, and
    /// then a fixed suffix. If that marker is missing or lies before the separator, the length ep -
    /// sp is negative and Substring throws.
    /// </summary>
    public static string EarhivaPath()
    {
      int fp = User.CfgFile.LastIndexOf(a.m.꼤꼬()) + 1;
      int sp = User.DataBase.LastIndexOf(a.m.꼤꼬()) + 1;
      int ep = User.DataBase.LastIndexOf(a.m.꽥());
      return User.CfgFile.Substring(0, fp) + User.DataBase.Substring(sp, ep - sp) + a.m.꽱꽘();
    }

    /// <summary>
    /// Concatenates seven columns, encodes them as UTF-16, hashes them to 20 SHA-1 bytes, formats
    /// each byte onto a string and shifts it with CoDec mode 0. Changing any of these seven columns
    /// makes the stored key stop matching.
    /// </summary>
    public static string GetKey(DataRowView row)
    {
      string kay = row[a.m.꼞()].ToString() + row[a.m.꽫꽄()].ToString() +
                    row[a.m.꽷꽽()].ToString() + row[a.m.꾍꼭()].ToString() +
                    row[a.m.꽚꼰()].ToString() + row[a.m.꼨꽔()].ToString() +
                    row[a.m.꼨꽋()].ToString();
      byte[] buf = new UnicodeEncoding().GetBytes(kay);
      SHA1Managed sha1 = new SHA1Managed();
      byte[] hash = sha1.ComputeHash(buf);
      string ret = a.m.꼣();
      foreach (byte b in hash)
        ret += string.Format(a.m.꽛(), b);
      return CoDec(ret, 0);
    }
    /// <summary>
    /// Same as GetKey except that a fixed string is inserted between two of the fields, which gives
    /// a second digest that the key check also accepts.
    /// </summary>
    public static string GetKey1(DataRowView row)
    {
      string kay = row[a.m.꼞()].ToString() + row[a.m.꽫꽄()].ToString() +
                    row[a.m.꽷꽽()].ToString() + row[a.m.꾍꼭()].ToString() +
                    row[a.m.꽚꼰()].ToString() + a.m.꽦꽀() + row[a.m.꼨꽔()].ToString() +
                    row[a.m.꼨꽋()].ToString();
      byte[] buf = new UnicodeEncoding().GetBytes(kay);
      SHA1Managed sha1 = new SHA1Managed();
      byte[] hash = sha1.ComputeHash(buf);
      string ret = a.m.꼣();
      foreach (byte b in hash)
        ret += string.Format(a.m.꽛(), b);
      return CoDec(ret, 0);
    }

    /// <summary>
    /// Returns -1 when neither key matches a non-dev row, 0 for such a dev row, and -1 for a dev
    /// row past its limit. Otherwise it returns the number of rows.
    /// </summary>
    public static int GetCfgData()
    {
      string curDir = System.IO.Directory.GetCurrentDirectory();
      User.CfgFile = curDir + a.m.꽐꽝();    // Ime konfiguracijske datoteke u radnom direktoriju
      DirectoryInfo di = new DirectoryInfo(curDir);
      FileInfo[] fil = di.GetFiles(a.m.꽐꾑());
      // The first file matching the pattern replaces the default name.
      if (fil.Length > 0) // Moze ih biti više, a mi ce mo uzeti prvi.
        User.CfgFile = curDir + a.m.꼤꼬() + fil[0]; // Nadena je konfiguracijska datoteka u radnom direktoriju

      ConfigData cfg = new ConfigData(User.CfgFile);
      DataView dv = new DataView(cfg.USER);
      // Assumes at least one row; the constructor adds one only when the file is missing.
      DataRowView row = dv[0];
      // IndexOf must be greater than 0, so a marker at the very start of the name does not count.
      bool dev = (row[a.m.꽚꼴()].ToString().IndexOf(a.m.꽍꽖()) > 0);
      if (row[a.m.꼨꾃()].ToString() != GetKey(row))
      {
        if (row[a.m.꼨꾃()].ToString() != GetKey1(row))
        {
          if (dev)
            return 0;
          Javi.Poruka(2, a.m.꽐꼟());
          return -1;
        }
        cfg.WriteData();
      }
      // The stored limit string is parsed with the current culture.
      DateTime limit = Convert.ToDateTime(row[a.m.꼨꽔()]);
      // Past the limit the user is read-only. Ninety days later, for example from a limit of 1
      // March to 30 May, the file is deleted and CfgFile points to a new path. The row is then
      // overwritten with fixed read-only values and written to that path.
      if (DateTime.Now > limit)
      {
        if (dev)
          return -1;

        User.ReadOnly = true;
        DateTime lock90 = limit.AddDays(90);
        if (DateTime.Now > lock90)
        {
          SetUser(row);
          File.Delete(User.CfgFile);
          string filename = Udf.GetFileName(User.CfgFile);
          User.CfgFile = curDir + a.m.꽐꼰() + filename + a.m.꼨꼢(); // Promjeni ime cfg datoteke u novi direktorij
          cfg.CreateDataRow(dv[0]);
        }
      }

      if (SetUser(row))  // Set podatke za tvrtku
        cfg.WriteData();

      // Reapplied because SetUser has just copied the row's own read-only flag into User.
      if (DateTime.Now > limit)
        User.ReadOnly = true;

      return dv.Count;
    }

    /// <summary>
    /// Same checks as the overload above but for a path given by the caller; in the 90-day branch
    /// the new path is built from the current directory at that moment.
    /// </summary>
    public static int GetCfgData(string CfgFile)
    {
      ConfigData cfg = new ConfigData(CfgFile);
      DataView dv = new DataView(cfg.USER);
      DataRowView row = dv[0];
      bool dev = (row[a.m.꽚꼴()].ToString().IndexOf(a.m.꽍꽖()) > 0);
      if (row[a.m.꼨꾃()].ToString() != GetKey(row))
      {
        if (row[a.m.꼨꾃()].ToString() != GetKey1(row))
        {
          if (dev)
            return 0;
          Javi.Poruka(2, a.m.꽐꼟());
          return -1;
        }
        cfg.WriteData();
      }
      DateTime limit = Convert.ToDateTime(row[a.m.꼨꽔()]);
      if (DateTime.Now > limit)
      {
        if (dev)
          return -1;

        User.ReadOnly = true;
        DateTime lock90 = limit.AddDays(90);
        if (DateTime.Now > lock90)
        {
          SetUser(row);
          File.Delete(User.CfgFile);
          string filename = Udf.GetFileName(User.CfgFile);
          User.CfgFile = Directory.GetCurrentDirectory() + a.m.꽐꼰() + filename + a.m.꼨꼢(); // Promjeni ime cfg datoteke u novi direktorij
          cfg.CreateDataRow(dv[0]);
        }
      }

      if (SetUser(row))  // Set podatke za tvrtku
        cfg.WriteData();

      if (DateTime.Now > limit)
        User.ReadOnly = true;

      return dv.Count;
    }

    /// <summary>
    /// When several rows exist, the view is filtered on User.Oib so the active company's row is
    /// changed. A date already past also sets the read-only column. The key is recomputed last
    /// because the limit date is one of the hashed fields.
    /// </summary>
    public static void SetLimitDate(string limitDate)
    {
      if (User.LimitDate == limitDate)
        return;

      ConfigData cfg = new ConfigData(User.CfgFile);
      DataView dv = new DataView(cfg.USER);
      if (dv.Count > 1)
        dv.RowFilter = a.m.꼨꼧() + User.Oib + a.m.꽂();
      DataRowView row = dv[0];
      if (Convert.ToDateTime(limitDate) < DateTime.Now)
        row[a.m.꼨꽭()] = 1;
      row[a.m.꼨꽔()] = limitDate;
      row[a.m.꼨꾃()] = GetKey(row);
      cfg.WriteData();
    }

    /// <summary>
    /// Reuses the first row or adds one, sets the limit three months ahead and both flags false,
    /// and computes the key only after every hashed column is filled.
    /// </summary>
    private void CreateDataRow()
    {
      DataRowView row;
      if (dv.Count == 0)
        row = dv.AddNew();
      else
        row = dv[0];

      row.BeginEdit();
      row[a.m.꼨꾕()] = User.DataBase;
      row[a.m.꽐꼳()] = User.ImePrograma;
      row[a.m.꽚꼴()] = User.Ime;
      row[a.m.꼞()] = User.Naziv;
      row[a.m.꽫꽄()] = User.Ulica;
      row[a.m.꽷꾗()] = User.Posta;
      row[a.m.꽷꽽()] = User.Grad;
      row[a.m.꾍꼭()] = User.Oib;
      row[a.m.꽐꾓()] = User.MatBroj;
      row[a.m.꽚꽀()] = User.Direktor;
      row[a.m.꼡꽖()] = User.Tel;
      row[a.m.꽚꾔()] = User.Email;
      row[a.m.꽚꾚()] = User.MailServer;
      row[a.m.꽚꾌()] = User.Fax;
      row[a.m.꽚꾈()] = User.Mjesto;
      row[a.m.꽱꽤()] = User.Iban;
      row[a.m.꽚꽾()] = User.DefaultIban;
      row[a.m.꾆꾜()] = User.Porezna;
      row[a.m.꾍꽖()] = User.Opcina;
      row[a.m.꽐꽩()] = User.Zupanija;
      row[a.m.꽊꽱()] = User.Djelatnost;
      row[a.m.꽚꽘()] = User.PdvObracun;
      row[a.m.꽚꽬()] = User.PdvPeriod;
      row[a.m.꽚꽝()] = User.RegSud;
      row[a.m.꽚꾑()] = User.RegMBS;
      row[a.m.꽚꼟()] = User.RegKapital;
      row[a.m.꽚꼰()] = User.ImaSkladiste;
      row[a.m.꼨꽔()] = DateTime.Now.AddMonths(3).ToString(a.m.꽐꼞());
      row[a.m.꼨꽋()] = false;
      row[a.m.꼨꽭()] = false;
      row[a.m.꼨꾃()] = GetKey(row);
      row.EndEdit();
      WriteData();
    }

    /// <summary>
    /// Overwrites the given row in place with fixed placeholder values and the read-only flag set,
    /// then recomputes its key.
    /// </summary>
    private void CreateDataRow(DataRowView row)
    {
      row.BeginEdit();
      row[a.m.꼨꾕()] = User.DataBase;
      row[a.m.꽐꼳()] = a.m.꽐꽒() + User.ImePrograma;
      row[a.m.꽚꼴()] = a.m.꾎꾄();
      row[a.m.꼞()] = a.m.꾎꽹();
      row[a.m.꽫꽄()] = a.m.꾎꽈();
      row[a.m.꽷꾗()] = 52333;
      row[a.m.꽷꽽()] = a.m.꾎꾇();
      row[a.m.꾍꼭()] = a.m.꾎꽾();
      row[a.m.꽐꾓()] = a.m.꼣();
      row[a.m.꽚꽀()] = a.m.꽐꽂();
      row[a.m.꼡꽖()] = a.m.꾎꽕();
      row[a.m.꽚꾔()] = a.m.꽐꼺();
      row[a.m.꽚꾚()] = a.m.꾎꾌();
      row[a.m.꽚꾌()] = a.m.꾎꾝();
      row[a.m.꽚꾈()] = a.m.꽶꾋();
      row[a.m.꽱꽤()] = a.m.꾎꾈();
      row[a.m.꽚꽾()] = a.m.꾎꾈();
      row[a.m.꾆꾜()] = a.m.꾎꽬();
      row[a.m.꾍꽖()] = a.m.꾎꾚();
      row[a.m.꽐꽩()] = a.m.꽐꽁();
      row[a.m.꽊꽱()] = a.m.꾎꾑();
      row[a.m.꽚꽘()] = 1;
      row[a.m.꽚꽬()] = 0;
      row[a.m.꽚꽝()] = a.m.꽐꾂();
      row[a.m.꽚꾑()] = a.m.꾎꽩();
      row[a.m.꽚꼟()] = a.m.꽐꽉();
      row[a.m.꽚꼰()] = -1;
      row[a.m.꼨꽔()] = DateTime.Now.AddMonths(3).ToString(a.m.꽐꼞());
      row[a.m.꼨꽋()] = false;
      row[a.m.꼨꽭()] = true;
      row[a.m.꼨꾃()] = GetKey(row);
      row.EndEdit();
      WriteData();
    }

    /// <summary>
    /// Writes only when the DataSet reports changes, and always to User.CfgFile, which GetCfgData
    /// may have redirected.
    /// </summary>
    public void WriteData()
    {
      if (dataSet.HasChanges())
        dataSet.WriteXml(User.CfgFile);
    }

    /// <summary>
    /// Shifts each character by a repeating ten-entry offset table, adding for mode 0 and
    /// subtracting otherwise, so CoDec(CoDec(s, 0), 1) gives s back. For example, the first
    /// character gets +28, the second -13 and the eleventh +28 again; Convert.ToChar throws when a
    /// result leaves the char range.
    /// </summary>
    public static string CoDec(string Tekst, int Mod)
    {
      char[] ar = Tekst.ToCharArray();
      int[] abc = { 28, -13, 12, 19, 13, 26, -15, 14, 10, 15 };
      string value = a.m.꼣();
      int i = 0;
      foreach (char ch in ar)
      {
        if (Mod == 0)
          value += Convert.ToChar(ch + abc[i]).ToString();
        else
          value += Convert.ToChar(ch - abc[i]).ToString();
        
        i++;
        if (i == 10)
          i = 0;
      }
      return value;
    }
  }
}
