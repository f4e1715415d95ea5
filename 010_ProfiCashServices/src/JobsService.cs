/*
 * Manages the job table with ident 33000 and each job's files in the configured data directory.
 * Create(mode, ref message) reserves a free job number through getNewJobNr, deletes any leftover
 * files for that number and returns a prefilled job without saving it. Update then writes the job
 * back: it overwrites the record with the same number, or writes a fresh record when none exists.
 * Delete removes the record and, only on success, the job's files. FromCursor and ToCursor map the
 * columns both ways, and IdxJob1 keys every lookup by job number.
 */
using ProfiCash.Common.Helpers.Database;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.Services.Database;
using ProfiCash.Models;
using ProfiCash.Services.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ProfiCash.Services
{
	public class JobsService : Service, IJobsService
	{
		/// <summary>
		/// Table identifier for every DatabaseConnector and OpenTable call in this class; Ident
		/// exposes it.
		/// </summary>
		protected Int32 ident = 33000;
		private IUserService userService;
		private IConfigurationService configService;

		public Int32 Ident => ident;

		public JobsService(IUserService userService, IConfigurationService configService)
		{
			this.userService = userService;
			this.configService = configService;
		}

		/// <summary>
		/// Returns null when it fails, with the reason in message; on success message is empty and
		/// the job carries a number from 1 to 999, the file name prefix, the creator and dates set
		/// to now.
		/// </summary>
		public IJobs Create(Int32 mode, ref String message)
		{
			message = String.Empty;
			var job = new Jobs();
			// Mode 3 is rejected before any number is reserved or any file is deleted.
			if (mode == 3)
			{
				message = $"Jobanlage: Mode {mode} wird nicht unterstützt";
				return null;
			}
			// Nr holen
			var jobNr = getNewJobNr();
			// A valid number may belong to a job deleted earlier, so files with its prefix are
			// removed first and cannot be attached to the new job.
			if ( 0 < jobNr && jobNr < 1000)
			{
				delJobFiles(jobNr);
			}
			else if (jobNr == -1)
			{
				message = $"Jobanlage: Die Job-Datei ist voll.";
				return null;
			}
			else
			{
				message = $"Fehler beim Anlegen des Jobs.";
				return null;
			}
			// The job is not stored here; it has to be saved through Update.
			job.JobNr = jobNr;
			// Default group range covers 0 to 999.
			job.VONGRP = 0;
			job.BISGRP = 999;
			job.DateiName = getJobDatei(job.JobNr);
			job.Ersteller = getJobErsteller();
			job.Faellig = DateTime.Now;
			job.VonDatum = DateTime.Now;
			return job;
		}
		/// <summary>
		/// Picks the number after the one found just below key 1000. For example, a last number of
		/// 41 gives 42. After 999 it searches for the first free number from 100 upward, and
		/// returns -1 when none is free.
		/// </summary>
		private Int32 getNewJobNr()
		{
			using (var client = DatabaseConnector.Get())
			using (var table = client?.OpenTable(ident))
			{
				// Without a table the first number, 1, is handed out.
				if (table == null)
					return 1;
				var cursor = table.OpenCursor(1);
				// Seeks key 1000 on index 1 and steps back one record, then reads JOB_NR from the
				// record reached.
				cursor.IdxEqualMaster(new IdxJob1(1000));
				cursor.PreviousMaster();
				var lastJobNr = cursor.GetInt(Tabelle_Job.JOB_NR);
				// A number of 1000 or more restarts the numbering at 1.
				if (lastJobNr >= 1000)
				{
					return 1;
				}
				else if (lastJobNr < 999)
				{
					return lastJobNr + 1;
				}
				else
				{
					// The last number is 999, so it searches for a gap. IdxEqualMaster returning
					// false means no record has number i. Numbers below 100 are not searched.
					for (Int32 i = 100; i <= 999; i++)
					{
						if (!cursor.IdxEqualMaster(new IdxJob1(i)))
							return i;
					}
				}
			}
			// Reached only when every number from 100 to 999 is in use.
			return -1;
		}
		/// <summary>
		/// Company number and job number, each zero-padded to four digits: company 7 and job 42
		/// give "00070042". The result serves as DateiName and as the prefix in delJobFiles.
		/// </summary>
		private String getJobDatei(Int32 jobnr)
		{
			var user = userService.GetCurrentUser();
			return String.Concat(user.Company.Nr.ToString("D4"), jobnr.ToString("D4"));
		}
		/// <summary>
		/// The creator is the current user's UserValue.
		/// </summary>
		private String getJobErsteller()
		{
			var user = userService.GetCurrentUser();
			return user.UserValue;
		}
		/// <summary>
		/// Deletes every file in the directory read from configuration whose name is the job's
		/// prefix followed by any extension.
		/// </summary>
		private void delJobFiles(Int32 jobnr)
		{
			var path = configService.GetValue<String>("DATEN", "INI");
			var dInfo = new DirectoryInfo(path);
			var filePrefix = getJobDatei(jobnr);
			// The pattern "00070042.*" matches that prefix with any extension, for example
			// "00070042.txt".
			foreach (var f in dInfo.EnumerateFiles($"{filePrefix}.*"))
			{
				f.Delete();
			}
		}

		#region IService
		/// <summary>
		/// Deferred: the cursor is only read when the caller enumerates the result.
		/// </summary>
		public IEnumerable<IJobs> GetAll(CancellationToken cancelToken = default)
		{
			return DatabaseConnector.OpenCursor(ident, cancelToken).Select(FromCursor);
		}
		/// <summary>
		/// Returns null when no record has this number. SingleOrDefault throws if more than one
		/// matches.
		/// </summary>
		public IJobs GetByPK(Int32 jobnr)
		{
			return DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxJob1(jobnr), QueryOperator.Equal)
				.Select(FromCursor)
				.SingleOrDefault();
		}
		public Boolean Delete(IJobs data)
		{
			Boolean success = false;
			foreach (var c in DatabaseConnector.OpenCursor(ident, 1, 1, 0, false, new IdxJob1(data.JobNr), QueryOperator.Equal))
			{
				// The result reflects only the last matching record; it stays false when no record
				// matches.
				success = c.Delete();
			}
			// Files are kept when the record could not be deleted.
			if (success)
			{
				delJobFiles(data.JobNr);
			}
			return success;
		}
		public Boolean Update(IJobs data)
		{
			// Existing record: all fields are overwritten and the method returns on the first
			// match.
			foreach (var c in DatabaseConnector.OpenCursor(ident,
				1, 1, 0, false, new IdxJob1(data.JobNr), Database.QueryOperator.Equal))
			{
				ToCursor(c, data);
				return c.Update();
			}
			// No record with this job number exists, so the job is written as a fresh record
			// through a separate table cursor.
			using (var client = DatabaseConnector.Get())
			using (var table = client?.OpenTable(ident))
			{
				if (table == null)
					return false;
				var c = table.OpenCursor(1);
				c.Top();
				// Moves the cursor to the top and clears it before ToCursor writes every column,
				// so no column is kept from the record it stood on.
				c.Clear();
				ToCursor(c, data);
				return c.Update();
			}
		}
		/// <summary>
		/// Returns an empty job with no number, file name or creator, unlike Create(mode, ref
		/// message).
		/// </summary>
		public IJobs Create()
		{
			return new Jobs();
		}
		/// <summary>
		/// Reads every column of the cursor's current record. Some names differ: Sortierung comes
		/// from JOB_GROUP, Auftr_Art from JOB_SEPA_ART, SEPA_Art from JOB_SEPA_STD, AnzVHU from
		/// JOB_ANZ_VORMERKEN and AnzCAMT from JOB_ANZ_MSGS.
		/// </summary>
		public IJobs FromCursor(ICursor c)
		{
			var data = new Jobs();
			data.JobNr = c.GetInt(Tabelle_Job.JOB_NR);
			data.Alias = c.GetString(Tabelle_Job.ALIAS);
			data.VonDatum = c.GetDateTime(Tabelle_Job.JOB_VON_DATUM);
			data.BisDatum = c.GetDateTime(Tabelle_Job.JOB_BIS_DATUM);
			data.Sortierung = c.GetInt(Tabelle_Job.JOB_GROUP);
			data.Sort_Grp = c.GetBool(Tabelle_Job.JOB_SORT_GRP);
			data.AuszugNr = c.GetInt(Tabelle_Job.JOB_AuSZ_NR);
			data.AuszugJahr = c.GetInt(Tabelle_Job.JOB_AuSZ_JAHR);
			data.SumLast = c.GetDecimal(Tabelle_Job.JOB_LAST);
			data.SumUeb = c.GetDecimal(Tabelle_Job.JOB_UEB);
			data.AnzLog = c.GetInt(Tabelle_Job.JOB_ANZLOG);
			data.WKZ = c.GetString(Tabelle_Job.JOB_WKZ);
			data.TAN = c.GetInt(Tabelle_Job.JOB_TAN);
			data.HisNr = c.GetLong(Tabelle_Job.JOB_HISNR);
			data.Faellig = c.GetDateTime(Tabelle_Job.JOB_FAELLIG);
			data.DfueVerf = c.GetInt(Tabelle_Job.JOB_DFUEVERF);
			data.Art = c.GetInt(Tabelle_Job.JOB_ART);
			data.Extern = c.GetInt(Tabelle_Job.JOB_EXTERN);
			data.Turnus = c.GetString(Tabelle_Job.JOB_TURNUS);
			data.DateiName = c.GetString(Tabelle_Job.JOB_DATEINAME);
			data.Errcode = c.GetInt(Tabelle_Job.JOB_ERRCODE);
			data.Errmeld = c.GetString(Tabelle_Job.JOB_ERRMELDUNG);
			data.Richtung = c.GetString(Tabelle_Job.JOB_RICHTUNG);
			data.LDatum = c.GetDateTime(Tabelle_Job.JOB_LGESDAT);
			data.LZeit = c.GetString(Tabelle_Job.JOB_LGESZEIT);
			data.Nicht_OK = c.GetInt(Tabelle_Job.JOB_NICHTOK);
			data.ODatum = c.GetDateTime(Tabelle_Job.JOB_OGESDAT);
			data.OZeit = c.GetString(Tabelle_Job.JOB_OGESZEIT);
			data.TanNr = c.GetInt(Tabelle_Job.JOB_TAN_NR);
			data.TanLfdNr = c.GetInt(Tabelle_Job.JOB_TAN_LFDNR);
			data.Flam = c.GetBool(Tabelle_Job.JOB_FILENAME_FLAM);
			data.Ohne_EU = c.GetBool(Tabelle_Job.JOB_OHNE_EU_FELD);
			data.EUSTAT = c.GetInt(Tabelle_Job.JOB_EU_STAT);
			data.EU1 = c.GetString(Tabelle_Job.JOB_EU_AUFSTAT);
			data.EU2 = c.GetString(Tabelle_Job.JOB_EU_DIENST);
			data.EU3 = c.GetString(Tabelle_Job.JOB_EU_KAPGES);
			data.EUUSER1 = c.GetString(Tabelle_Job.JOB_EU_USER1);
			data.EUUSER2 = c.GetString(Tabelle_Job.JOB_EU_USER2);
			data.EUUSER3 = c.GetString(Tabelle_Job.JOB_EU_USER3);
			data.JOB_JOBNR = c.GetString(Tabelle_Job.JOB_JOBNR);
			data.CHK_DTA = c.GetInt(Tabelle_Job.JOB_CHK_DTA);
			data.CHK_SEL = c.GetInt(Tabelle_Job.JOB_CHK_SEL);
			data.VONGRP = c.GetInt(Tabelle_Job.JOB_VON_GRP);
			data.BISGRP = c.GetInt(Tabelle_Job.JOB_BIS_GRP);
			data.VHU_DATUM = c.GetDateTime(Tabelle_Job.JOB_VHU_DATUM);
			data.VHU_LFDNR = c.GetInt(Tabelle_Job.JOB_VHU_LFDNR);
			data.OhneHis = c.GetBool(Tabelle_Job.JOB_KZ_OHNE_HIS);
			data.Auftr_Art = c.GetString(Tabelle_Job.JOB_SEPA_ART);
			data.Bits = c.GetString(Tabelle_Job.JOB_BITS);
			data.Recordlen = c.GetString(Tabelle_Job.JOB_RECORDLEN);
			data.AusfDatum = c.GetDateTime(Tabelle_Job.JOB_AUSFDAT);
			data.BisHeute = c.GetBool(Tabelle_Job.JOB_DTA_BISHEUTE);
			data.DA_Details = c.GetString(Tabelle_Job.JOB_DA_DETAILS);
			data.DatSpeich = c.GetBool(Tabelle_Job.JOB_DATENSPEICHERN);
			data.Ohne_Torderel = c.GetBool(Tabelle_Job.JOB_TORDEREL);
			data.EU_ok = c.GetBool(Tabelle_Job.JOB_EU_OK);
			data.Vorlauf = c.GetInt(Tabelle_Job.JOB_VORLAUF);
			data.Vorlauf_MM = c.GetInt(Tabelle_Job.JOB_VM_MONATE);
			data.SEPA_Descr = c.GetString(Tabelle_Job.JOB_SEPA_DESCR);
			data.Ersteller = c.GetString(Tabelle_Job.JOB_ERSTELLER);
			data.No_Batch = c.GetBool(Tabelle_Job.JOB_NO_BATCH);
			data.AnzVHU = c.GetInt(Tabelle_Job.JOB_ANZ_VORMERKEN);
			data.AnzCAMT = c.GetInt(Tabelle_Job.JOB_ANZ_MSGS);
			data.SEPA_Art = c.GetString(Tabelle_Job.JOB_SEPA_STD);
			data.Alias_Umb = c.GetString(Tabelle_Job.JOB_ALIAS_UMBUCHUNG);
			data.Ltzt = c.GetString(Tabelle_Job.JOB_LTZT);
			data.VoP = c.GetInt(Tabelle_Job.JOB_VOP);
			return data;
		}

		/// <summary>
		/// Writes the same columns that FromCursor reads. A new column must be added to both
		/// methods, or its value is lost when a job goes through GetByPK and Update.
		/// </summary>
		private void ToCursor(ICursor c, IJobs from)
		{
			c.SetInt(Tabelle_Job.JOB_NR, from.JobNr);
			c.SetString(Tabelle_Job.ALIAS, from.Alias);
			c.SetDateTime(Tabelle_Job.JOB_VON_DATUM, from.VonDatum);
			c.SetDateTime(Tabelle_Job.JOB_BIS_DATUM, from.BisDatum);
			c.SetInt(Tabelle_Job.JOB_GROUP, from.Sortierung);
			c.SetBool(Tabelle_Job.JOB_SORT_GRP, from.Sort_Grp);
			c.SetInt(Tabelle_Job.JOB_AuSZ_NR, from.AuszugNr);
			c.SetInt(Tabelle_Job.JOB_AuSZ_JAHR, from.AuszugJahr);
			c.SetDecimal(Tabelle_Job.JOB_LAST, from.SumLast);
			c.SetDecimal(Tabelle_Job.JOB_UEB, from.SumUeb);
			c.SetInt(Tabelle_Job.JOB_ANZLOG, from.AnzLog);
			c.SetString(Tabelle_Job.JOB_WKZ, from.WKZ);
			c.SetInt(Tabelle_Job.JOB_TAN, from.TAN);
			c.SetLong(Tabelle_Job.JOB_HISNR, from.HisNr);
			c.SetDateTime(Tabelle_Job.JOB_FAELLIG, from.Faellig);
			c.SetInt(Tabelle_Job.JOB_DFUEVERF, from.DfueVerf);
			c.SetInt(Tabelle_Job.JOB_ART, from.Art);
			c.SetInt(Tabelle_Job.JOB_EXTERN, from.Extern);
			c.SetString(Tabelle_Job.JOB_TURNUS, from.Turnus);
			c.SetString(Tabelle_Job.JOB_DATEINAME, from.DateiName);
			c.SetInt(Tabelle_Job.JOB_ERRCODE, from.Errcode);
			c.SetString(Tabelle_Job.JOB_ERRMELDUNG, from.Errmeld);
			c.SetString(Tabelle_Job.JOB_RICHTUNG, from.Richtung);
			c.SetDateTime(Tabelle_Job.JOB_LGESDAT, from.LDatum);
			c.SetString(Tabelle_Job.JOB_LGESZEIT, from.LZeit);
			c.SetInt(Tabelle_Job.JOB_NICHTOK, from.Nicht_OK);
			c.SetDateTime(Tabelle_Job.JOB_OGESDAT, from.ODatum);
			c.SetString(Tabelle_Job.JOB_OGESZEIT, from.OZeit);
			c.SetInt(Tabelle_Job.JOB_TAN_NR, from.TanNr);
			c.SetInt(Tabelle_Job.JOB_TAN_LFDNR, from.TanLfdNr);
			c.SetBool(Tabelle_Job.JOB_FILENAME_FLAM, from.Flam);
			c.SetBool(Tabelle_Job.JOB_OHNE_EU_FELD, from.Ohne_EU);
			c.SetInt(Tabelle_Job.JOB_EU_STAT, from.EUSTAT);
			c.SetString(Tabelle_Job.JOB_EU_AUFSTAT, from.EU1);
			c.SetString(Tabelle_Job.JOB_EU_DIENST, from.EU2);
			c.SetString(Tabelle_Job.JOB_EU_KAPGES, from.EU3);
			c.SetString(Tabelle_Job.JOB_EU_USER1, from.EUUSER1);
			c.SetString(Tabelle_Job.JOB_EU_USER2, from.EUUSER2);
			c.SetString(Tabelle_Job.JOB_EU_USER3, from.EUUSER3);
			c.SetString(Tabelle_Job.JOB_JOBNR, from.JOB_JOBNR);
			c.SetInt(Tabelle_Job.JOB_CHK_DTA, from.CHK_DTA);
			c.SetInt(Tabelle_Job.JOB_CHK_SEL, from.CHK_SEL);
			c.SetInt(Tabelle_Job.JOB_VON_GRP, from.VONGRP);
			c.SetInt(Tabelle_Job.JOB_BIS_GRP, from.BISGRP);
			c.SetDateTime(Tabelle_Job.JOB_VHU_DATUM, from.VHU_DATUM);
			c.SetInt(Tabelle_Job.JOB_VHU_LFDNR, from.VHU_LFDNR);
			c.SetBool(Tabelle_Job.JOB_KZ_OHNE_HIS, from.OhneHis);
			c.SetString(Tabelle_Job.JOB_SEPA_ART, from.Auftr_Art);
			c.SetString(Tabelle_Job.JOB_BITS, from.Bits);
			c.SetString(Tabelle_Job.JOB_RECORDLEN, from.Recordlen);
			c.SetDateTime(Tabelle_Job.JOB_AUSFDAT, from.AusfDatum);
			c.SetBool(Tabelle_Job.JOB_DTA_BISHEUTE, from.BisHeute);
			c.SetString(Tabelle_Job.JOB_DA_DETAILS, from.DA_Details);
			c.SetBool(Tabelle_Job.JOB_DATENSPEICHERN, from.DatSpeich);
			c.SetBool(Tabelle_Job.JOB_TORDEREL, from.Ohne_Torderel);
			c.SetBool(Tabelle_Job.JOB_EU_OK, from.EU_ok);
			c.SetInt(Tabelle_Job.JOB_VORLAUF, from.Vorlauf);
			c.SetInt(Tabelle_Job.JOB_VM_MONATE, from.Vorlauf_MM);
			c.SetString(Tabelle_Job.JOB_SEPA_DESCR, from.SEPA_Descr);
			c.SetString(Tabelle_Job.JOB_ERSTELLER, from.Ersteller);
			c.SetBool(Tabelle_Job.JOB_NO_BATCH, from.No_Batch);
			c.SetInt(Tabelle_Job.JOB_ANZ_VORMERKEN, from.AnzVHU);
			c.SetInt(Tabelle_Job.JOB_ANZ_MSGS, from.AnzCAMT);
			c.SetString(Tabelle_Job.JOB_SEPA_STD, from.SEPA_Art);
			c.SetString(Tabelle_Job.JOB_ALIAS_UMBUCHUNG, from.Alias_Umb);
			c.SetString(Tabelle_Job.JOB_LTZT, from.Ltzt);
			c.SetInt(Tabelle_Job.JOB_VOP, from.VoP);
		}
		#endregion
		/// <summary>
		/// Key on index 0 over JOB_NR, holding one job number.
		/// </summary>
		public class IdxJob0 : Index
		{
			public IdxJob0(Int32 jobnr)
				: base(0, Tabelle_Job.JOB_NR)
			{
				StoreValues(jobnr);
			}
		}
		/// <summary>
		/// Key on index 1 over JOB_NR, which every lookup in this class uses.
		/// </summary>
		public class IdxJob1 : Index
		{
			public IdxJob1(Int32 jobnr)
				: base(1, Tabelle_Job.JOB_NR)
			{
				StoreValues(jobnr);
			}
		}
	}
}
