using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net.Mail;

namespace Altetro
{
	/// <summary>
	/// Delivery of an issued invoice: its PDF goes by e-mail to the customer's delivery
	/// address. The mail server is User.MailServer; without one the message is written to the
	/// pickup folder (App.config MailPickupDir, by default the archive folder "Posta").
	/// </summary>
	public static class Dostava
	{
		public static void Faktura(XRac xRac, DataView Racline, DataView Porez)
		{
			MailMessage poruka = new MailMessage();
			poruka.From = new MailAddress(User.Email != "" ? User.Email : "racuni@localhost", User.Naziv);
			poruka.To.Add(xRac.AdresaDostave);
			poruka.Subject = "Račun " + xRac.Broj + " - " + User.Naziv;
			poruka.Body = "Poštovani,\r\n\r\nu privitku je račun broj " + xRac.Broj + ".\r\n\r\n" + User.Naziv;
			if (xRac.PdfPath != null && File.Exists(xRac.PdfPath))
				poruka.Attachments.Add(new Attachment(xRac.PdfPath));

			SmtpClient smtp = new SmtpClient();
			if (User.MailServer != "")
				smtp.Host = User.MailServer;
			else
			{
				string dir = ConfigurationManager.AppSettings["MailPickupDir"];
				if (string.IsNullOrEmpty(dir)) dir = Udf.GetArhivaDir("Posta");
				Directory.CreateDirectory(dir);
				smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
				smtp.PickupDirectoryLocation = Path.GetFullPath(dir);
			}
			smtp.Send(poruka);
			// Mono's MailMessage.Dispose leaves the attached PDF open, so a new print of it would fail.
			foreach (Attachment a in poruka.Attachments) a.Dispose();
			poruka.Dispose();
		}
	}
}
