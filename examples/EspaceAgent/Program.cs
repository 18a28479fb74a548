/*
 * Writes sample rows through one context and saves them, then reads every set back through a
 * second context, so the printed values come from the store and not from entities the first
 * context still tracks.
 */
using System;
using System.Linq;
using System.Text;
using DRADENOR.ESAPCEAGENT.DATA;
using DRADENOR.ESAPCEAGENT.DATA.Model;

// The library's example: migrates the SQLite file named in App.config, adds two rows to each set
// and prints what a new context reads back.
using (var context = new ContextEspaceAgent())
{
    // UTF-8 turns this 27-character ASCII text into 27 bytes, which the read-back loop prints as
    // the stored file's size.
    var fichier = Encoding.UTF8.GetBytes("Bulletin de paie de janvier");
    context.Categories.Add(new Categorie { EACAT_Libelle = "Paie" });
    context.Categories.Add(new Categorie { EACAT_Libelle = "Formation", EACAT_Obsolete = true });
    context.Stockages.Add(new Stockage { EASTO_Entite = 1, EASTO_Mail = "agent@example.org", EASTO_Fichier = fichier, EASTO_IdCategorie = 1, EASTO_Libelle = "Bulletin", EASTO_DateDepot = DateTime.Now });
    // No file is set here, so the read-back prints 0 bytes for this row through the null fallback.
    context.Stockages.Add(new Stockage { EASTO_Entite = 2, EASTO_Libelle = "Attestation", EASTO_IdUser = "agent2" });
    context.VersionEAs.Add(new VersionEA { Version = "1.0" });
    context.VersionEAs.Add(new VersionEA { Version = "1.1" });
    context.Services.Add(new Service { EASER_Designation = "Ressources humaines", EASER_CodeCollectivite = "59", EASER_CodeBudget = "RH", EASER_DateDebut = DateTime.Today });
    context.Services.Add(new Service { EASER_Designation = "Finances", EASER_DateDebut = DateTime.Today, EASER_DateFin = DateTime.Today.AddYears(1) });
    // Service ids 1 and 2 are given as plain numbers and are not linked to the Service objects
    // added above.
    context.AgentServices.Add(new AgentService { EAASE_IdService = 1, EAASE_IdUSer = "agent1", EAASE_DateDebut = DateTime.Today });
    context.AgentServices.Add(new AgentService { EAASE_IdService = 2, EAASE_IdUSer = "agent2", EAASE_DateDebut = DateTime.Today, EASE_VuService = true });
    // Nothing reaches the store until this single call.
    context.SaveChanges();
}
using (var context = new ContextEspaceAgent())
{
    foreach (var c in context.Categories) Console.WriteLine($"Categorie {c.EACAT_Id}: {c.EACAT_Libelle}, obsolete {c.EACAT_Obsolete}");
    foreach (var s in context.Stockages) Console.WriteLine($"Stockage {s.EASTO_Id}: {s.EASTO_Libelle}, {s.EASTO_Fichier?.Length ?? 0} bytes");
    foreach (var v in context.VersionEAs) Console.WriteLine($"VersionEA {v.Id}: {v.Version}");
    foreach (var s in context.Services) Console.WriteLine($"Service {s.EASER_Id}: {s.EASER_Designation} from {s.EASER_DateDebut:d}");
    foreach (var a in context.AgentServices) Console.WriteLine($"AgentService {a.EAASE_Id}: {a.EAASE_IdUSer} in service {a.EAASE_IdService}");
}
