/*
 * Builds the Rapp_New report for a refused call and for a closed call from the client Input and
 * the claims in the caller's token. Both builders pick the call table by tenant and store it in
 * the shared this._chiamate field. For the VIRTU tenant they use the common _VT_chia.Chiamate set
 * and take the company from the "tenant2" claim. For other tenants they use the per-tenant set.
 * Neither builder saves anything; each only returns the filled object.
 */
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Transactions;

namespace DalnoVia.Controllers;

public partial class PoloController : Controller {

	/// <summary>
	/// Builds a refusal: the start time is the current hour and minute, the end is fixed at
	/// "01"/"00", rifiutata is "S" and data_validita is 1 Jan 1900. The plant code comes from the
	/// earliest matching call.
	/// </summary>
	private async Task<Rapp_New> fillRappNewRifiutoByInput(Input i, String token, String newSerial, Configurazioni co) {
		Rapp_New r = new Rapp_New();
		DateTime dateIni = new DateTime(1900, 1, 1);
		DateTime adesso = DateTime.Now;

		string ten = getClaimValueByToken(token, "tenant");
		string tecnico = getClaimValueByToken(token, "tccodice");

		// After this branch, ten holds the tenant2 company for VIRTU. That is why the query below
		// re-reads the "tenant" claim instead of testing ten.
		if (ten == "VIRTU") {
			this._chiamate = _VT_chia.Chiamate;
			ten = getClaimValueByToken(token, "tenant2");
		} else {
			this._chiamate = getChiamateByTenant(ten);
		}
		// The call serial filters here, and for VIRTU the company too; First() throws if the
		// serial matches no call, so an unknown serial fails the whole refusal.
		List<Chiamate>? m = await _chiamate.Where(t => t.chserial == i.seriale_chiamata && (getClaimValueByToken(token, "tenant") != "VIRTU" || t.chcodazi == ten)).OrderBy(t => t.chdtapp).ToListAsync();

		r.seriale_rapportino = newSerial;
		r.tipo_rapportino = string.Empty;
		r.azienda_impianto = ten;
		r.codice_impianto = m.First().chcodimp;
		r.azienda_chiamata = ten;
		r.seriale_chiamata = i.seriale_chiamata;
		r.seriale_commessa = string.Empty;
		r.data_rapportino = adesso;
		// Hour and minute are written without padding, so 9:05 gives "9" and "5".
		r.ora_ini_rapportino = adesso.Hour.ToString();
		r.ora_fin_rapportino = "01";
		r.min_ini_rapportino = adesso.Minute.ToString();
		r.min_fin_rapportino = "00";
		r.codice_chiusura_1 = string.Empty;
		r.codice_chiusura_2 = string.Empty;
		r.codice_chiusura_3 = string.Empty;
		r.codice_chiusura_4 = string.Empty;
		r.codice_chiusura_5 = string.Empty;
		r.codice_chiusura_6 = string.Empty;
		r.codice_chiusura_7 = string.Empty;
		r.codice_chiusura_8 = string.Empty;
		r.codice_chiusura_9 = string.Empty;
		r.codice_chiusura_10 = string.Empty;
		r.descrizione_intervento = "RIFIUTO chiamata " + i.seriale_chiamata;
		r.stato_finale = string.Empty;
		r.azienda_tecnico = ten;
		r.codice_tecnico = tecnico;
		r.rifiutata = "S";
		r.firma = string.Empty;
		r.incarico = "N";
		r.data_validita = dateIni;
		r.immagine = i.immagine;
		r.ser_buono = string.Empty;

		return r;
	}

	/// <summary>
	/// Builds a closure: almost every field is copied from the input, and the report type, order
	/// reference, voucher serial and image path are derived here.
	/// </summary>
	private async Task<Rapp_New> fillRappNewChiudiByInput(Input i, String token, String newSerial, Configurazioni co) {
		Rapp_New r = new Rapp_New();
		DateTime dateIni = new DateTime(1900, 1, 1);
		DateTime adesso = DateTime.Now;

		string ten = getClaimValueByToken(token, "tenant");
		string ten2 = getClaimValueByToken(token, "tenant2");
		string tecnico = getClaimValueByToken(token, "tccodice");
		// The voucher serial is requested with the original "tenant" claim before ten is replaced
		// for VIRTU. Moving this call below the branch would change its first argument.
		String sBuono = await getSerBuonoChiamata(ten, co.prefisso_buoni_chia, ten2);

		if (ten == "VIRTU") {
			this._chiamate = _VT_chia.Chiamate;
			ten = getClaimValueByToken(token, "tenant2");
		} else {
			this._chiamate = getChiamateByTenant(ten);
		}

		// Unlike the refusal lookup, this query also requires chcodazi to equal ten for every
		// tenant. It keeps only calls of type "X".
		List<Chiamate>? m = await _chiamate
			.Where(t => t.chserial.Equals(i.seriale_chiamata) && t.chcodazi == ten && t.chtipo.Equals("X"))
			.OrderByDescending(t => t.chdtapp).ToListAsync();

		// With at least one "X" call the report type is "4" and the order reference is chrifer of
		// the most recent call, because the list is sorted by descending chdtapp. Otherwise the
		// type is "3" with an empty reference.
		if (m != null && m.Count() > 0) {
			r.tipo_rapportino = "4";
			r.seriale_commessa = m.FirstOrDefault().chrifer;
		} else {
			r.tipo_rapportino = "3";
			r.seriale_commessa = string.Empty;
		}

		r.seriale_rapportino = newSerial;
		r.azienda_impianto = ten;
		r.codice_impianto = i.codice_impianto;
		r.azienda_chiamata = ten;
		r.seriale_chiamata = i.seriale_chiamata;
		// The report date falls back to the current time when the input gives none.
		if ( i.data_rapportino != null)
			r.data_rapportino = i.data_rapportino;
		else
			r.data_rapportino = adesso;
		r.ora_ini_rapportino = i.ora_ini_rapportino;
		r.ora_fin_rapportino = i.ora_fin_rapportino;
		r.min_ini_rapportino = i.min_ini_rapportino;
		r.min_fin_rapportino = i.min_fin_rapportino;
		r.codice_chiusura_1 = i.codice_chiusura_1;
		r.codice_chiusura_2 = i.codice_chiusura_2;
		r.codice_chiusura_3 = i.codice_chiusura_3;
		r.codice_chiusura_4 = i.codice_chiusura_4;
		r.codice_chiusura_5 = i.codice_chiusura_5;
		r.codice_chiusura_6 = i.codice_chiusura_6;
		r.codice_chiusura_7 = i.codice_chiusura_7;
		r.codice_chiusura_8 = i.codice_chiusura_8;
		r.codice_chiusura_9 = i.codice_chiusura_9;
		r.codice_chiusura_10 = i.codice_chiusura_10;
		r.descrizione_intervento=i.descrizione_intervento;
		r.stato_finale = string.Empty;
		r.azienda_tecnico = ten;
		// Only the closure trims the technician code; the refusal stores it as read.
		r.codice_tecnico = tecnico.Trim();
		r.rifiutata = string.Empty;
		r.firma = i.firma;
		r.incarico = string.Empty;
		r.data_validita = adesso;

		r.esito_intervento = i.esito_intervento;
		r.note_intervento = i.note_intervento;
		r.note_esito = i.note_esito;
		r.difetti_riscontrati = i.difetti_riscontrati;
		r.lavoro_eseguito = i.lavoro_eseguito;
		r.nuovo_contratto = i.nuovo_contratto;
		r.ore_lavoro = i.ore_lavoro;
		r.causale = i.causale;
		r.materiale = i.materiale;
		r.diritto_chiamata = i.diritto_chiamata;
		r.manodopera = i.manodopera;
		r.spese_viaggio = i.spese_viaggio;
		r.pagamento = i.pagamento;
		r.anticipo = i.anticipo;
		r.totale = i.totale;
		r.note_pagamento = i.note_pagamento;
		r.tipo_intervento = i.tipo_intervento;
		r.rafoto1 = i.rafoto1;
		r.rafoto2 = i.rafoto2;
		r.rafoto3 = i.rafoto3;
		r.rafoto4 = i.rafoto4;
		r.rafoto5 = i.rafoto5;
		r.rafoto6 = i.rafoto6;
		r.rafoto7 = i.rafoto7;
		r.rafoto8 = i.rafoto8;
		r.rafoto9 = i.rafoto9;
		r.rafoto10 = i.rafoto10;

		r.codice_intervento = i.codice_intervento;
		r.data_effettiva = i.data_effettiva;
		// The image path joins path_buoni and the voucher serial with a backslash, so "D:\buoni"
		// and "B12" give "D:\buoni\B12.jpg".
		r.immagine = $"{co.path_buoni}\\{sBuono}.jpg";
		r.ser_buono = sBuono;

		return r;
	}
}
