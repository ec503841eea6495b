/*
 * Collects, through ASP.NET Core constructor injection, the configuration, two contexts with no
 * company prefix and a set of Entity Framework contexts for each company and table group, and
 * keeps each one in a field for the controller's actions to query. The body only copies parameters
 * into fields, grouped by company, with no queries and no checks, so the order of the assignments
 * has no effect. Companies do not get the same groups: Obvovik gets twenty-six contexts, counting
 * one assigned late, and Valrano gets three. The using directives bring each company's model
 * namespace into scope so the context type names resolve, and the #region lines, even those inside
 * the parameter list, only fold code in the editor.
 */
using DalnoVia.Models;
#region " Priroza "
using DalnoVia.Models.Priroza_dbcontext;
#endregion
#region " Evredex "
using DalnoVia.Models.Evredex_dbcontext;
#endregion
#region " Sicilia "
using DalnoVia.Models.Sicilia_dbcontext;
#endregion
#region " Discovery "
using DalnoVia.Models.Discovery_dbcontext;
#endregion
#region " Velridor "
using DalnoVia.Models.Velridor_dbcontext;
#endregion
#region " Valrano "
using DalnoVia.Models.Valrano_dbcontext;
#endregion
#region " Telvelio "
using DalnoVia.Models.Telvelio_dbcontext;
#endregion
#region " Quanevo "
using DalnoVia.Models.Quanevo_dbcontext;
#endregion
#region " Obvovik "
using DalnoVia.Models.Obvovik_dbcontext;
#endregion
#region " P.M.System "
using DalnoVia.Models.DORLELIO_dbcontext;
#endregion
#region " Virtuale Travel "
using DalnoVia.Models.VT_dbcontext;
#endregion
#region " Lift Web "
using DalnoVia.Models.Lift_web_dbcontext;
#endregion
#region " Zalvonor "
using DalnoVia.Models.Zalvonor_dbcontext;
#endregion
#region " Security "
using DalnoVia.Models.Security_dbcontext;
#endregion
#region " ASP.NET "
using DalnoVia.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Net.Http.Headers;
using Renci.SshNet;
#endregion

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        #region proprietà ed istanze locali
        /// <summary>
        /// Starts as an empty string rather than null, so a read before anything sets it gives a
        /// zero-length string instead of throwing on member access. It is an instance field, and
        /// ASP.NET Core by default builds a new controller for each request, so a value set during
        /// one request does not carry over to the next.
        /// </summary>
        private string _token = string.Empty;
        #endregion

        #region Costruttore con istanze delle classi
        /// <summary>
        /// Startup registers every context this constructor takes, each on the connection string
        /// named by its type name's prefix (LIFT_WEB for LIFT_WEB_..., ApiStr for the token and
        /// configuration contexts), so a context added here needs only its connection string.
        /// </summary>
        public PoloController(IConfiguration configuration, ConfigurazioniDbContext config, TokenDbContext tokens,
                              CALVEBEX_TECNICIDbContext Calvebex_tecnici,
                              LORMEDEX_TECNICIDbContext Lormedex_tecnici,
                              #region " Sicilia "
                              SICILIA_TECNICIDbContext Sicilia_tecnici,
                              #endregion
                              #region " Discovery "
                              DISCO_TECNICIDbContext Disco_tecnici,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_TECNICIDbContext Velridor_tecnici,
                              #endregion
                              #region " Valrano "
                              VALRANO_TECNICIDbContext Valrano_tecnici,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_TECNICI_Dbcontext Telvelio_tecnici,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_TECNICI_Dbcontext Quanevo_tecnici,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_TECNICI_DbContext Obvovik_tecnici,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_TECNICI_DbContext Dorlelio_tecnici,
                              VT_TECNICI_DbContext VT_tecnici,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_TECNICIDbContext LW_tecnici,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_TECNICIDbContext Belritro_tecnici,
                              #endregion
                              #region " Security "
                              SECURITY_TECNICI_DbContext Sys_tecnici,
                              #endregion
                              CALVEBEX_CHIAMATEDbContext Calvebex_calltec,
                              LORMEDEX_CHIAMATEDbContext Lormedex_calltec,
                              #region " Sicilia "
                              SICILIA_CHIAMATEDbContext Sicilia_calltec,
                              #endregion
                              #region " Discovery "
                              DISCO_CHIAMATEDbContext Disco_calltec,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_CHIAMATEDbContext Velridor_calltec,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_CHIAMATE_Dbcontext Telvelio_calltec,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_CHIAMATE_Dbcontext Quanevo_calltec,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CHIAMATE_DbContext Obvovik_calltec,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CHIAMATE_DbContext Dorlelio_calltec,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CHIAMATEDbContext LW_calltec,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CHIAMATE_DbContext Belritro_calltec,
                              #endregion
                              #region " Security "
                              SECURITY_CHIAMATEDbContext Sys_calltec,
                              #endregion
                              CALVEBEX_RAPP_NEWDbContext Calvebex_rapp,
                              LORMEDEX_RAPP_NEWDbContext Lormedex_rapp,
                              #region " Sicilia "
                              SICILIA_RAPP_NEWDbContext Sicilia_rapp,
                              #endregion
                              #region " Discovery "
                              DISCO_RAPP_NEWDbContext Disco_rapp,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_RAPP_NEWDbContext Velridor_rapp,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_RAPP_NEW_Dbcontext Telvelio_rapp,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_RAPP_NEW_Dbcontext Quanevo_rapp,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_RAPP_NEW_DbContext Obvovik_rapp,
                              #endregion
                              #region " P.M.System "
                              DORLELIO_RAPP_NEW_DbContext Dorlelio_rapp,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_RAPP_NEWDbContext LW_rapp,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_RAPP_NEWDbContext Belritro_rapp,
                              #endregion
                              #region " Security "
                              SECURITY_RAPP_NEW_DbContext Sys_rapp,
                              #endregion
                              CALVEBEX_CHIUSUREDbContext Calvebex_chiusure,
                              LORMEDEX_CHIUSUREDbContext Lormedex_chiusure,
                              #region " Sicilia "
                              SICILIA_CHIUSUREDbContext Sicilia_chiusure,
                              #endregion
                              #region " Discovery "
                              DISCO_CHIUSUREDbContext Disco_chiusure,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_CHIUSUREDbContext Velridor_chiusure,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_CHIUSURE_Dbcontext Telvelio_chiusure,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_CHIUSURE_Dbcontext Quanevo_chiusure,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CHIUSURE_DbContext Obvovik_chiusure,
                              #endregion
                              #region " P.M.System "
                              DORLELIO_CHIUSURE_DbContext Dorlelio_chiusure,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CHIUSUREDbContext LW_chiusure,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CHIUSUREDbContext Belritro_chiusure,
                              #endregion
                              #region " Security "
                              SECURITY_CHIUSURE_DbContext Sys_chiusure,
                              #endregion
                              CALVEBEX_MANPROG_TECDbContext Calvebex_manut,
                              LORMEDEX_MANPROG_TECDbContext Lormedex_manut,
                              #region " Sicilia "
                              SICILIA_MANPROG_TECDbContext Sicilia_manut,
                              #endregion
                              #region " Discovery "
                              DISCO_MANPROG_TECDbContext Disco_manut,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_MANPROG_TECDbContext Velridor_manut,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_MANPROG_TEC_Dbcontext Telvelio_manut,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_MANPROG_TEC_Dbcontext Quanevo_manut,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_MANPROG_TEC_DbContext Obvovik_manut,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_MANPROG_TEC_DbContext DORLELIO_manut,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_MANPROG_TECDbContext LW_manut,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_MANPROG_TECDbContext Belritro_manut,
                              #endregion
                              #region " Security "
                              SECURITY_MANPROG_TECDbContext Sys_manut,
                              #endregion
                              CALVEBEX_PRESEDbContext Calvebex_prese,
                              LORMEDEX_PRESEDbContext Lormedex_prese,
                              #region " Sicilia "
                              SICILIA_PRESEDbContext Sicilia_prese,
                              #endregion
                              #region " Discovery "
                              DISCO_PRESEDbContext Disco_prese,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_PRESEDbContext Velridor_prese,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_PRESE_Dbcontext Telvelio_prese,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_PRESE_Dbcontext Quanevo_prese,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_PRESE_DbContext Obvovik_prese,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_PRESE_DbContext DORLELIO_prese,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_PRESEDbContext LW_prese,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_PRESEDbContext Belritro_prese,
                              #endregion
                              #region " Security "
                              SECURITY_PRESE_DbContext Sys_prese,
                              #endregion
                              #region " Sicilia "
                              SICILIA_COMPO_IMPIADbContext Sicilia_comp,
                              #endregion
                              #region " Discovery "
                              DISCO_COMPO_IMPIADbContext Disco_comp,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_COMPO_IMPIA_DbContext Obvovik_comp,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_COMPO_IMPIA_DbContext DORLELIO_comp,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_COMPO_IMPIADbContext LW_comp,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_COMPO_IMPIADbContext Belritro_comp,
                              #endregion
                              #region " Security "
                              SECURITY_COMPO_IMPIA_DbContext Sys_comp,
                              #endregion
                              #region " Sicilia "
                              SICILIA_COMPO_IMPIA_TABLEDbContext Sicilia_compTable,
                              #endregion
                              #region " Discovery "
                              DISCO_COMPO_IMPIA_TABLEDbContext Disco_compTable,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_COMPO_IMPIA_TABLE_DbContext Obvovik_compTable,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_COMPO_IMPIA_TABLE_DbContext DORLELIO_compTable,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_COMPO_IMPIA_TABLEDbContext LW_compTable,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_COMPO_IMPIA_TABLEDbContext Belritro_compTable,
                              #endregion
                              #region " Security "
                              SECURITY_COMPO_IMPIA_TABLE_DbContext Sys_compTable,
                              #endregion
                              #region " Sicilia "
                              SICILIA_SALDIARTDbContext Sicilia_saldi,
                              #endregion
                              #region " Discovery "
                              DISCO_SALDIARTDbContext Disco_saldi,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_SALDIART_DbContext Obvovik_saldi,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_SALDIART_DbContext DORLELIO_saldi,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_SALDIARTDbContext LW_saldi,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_SALDIARTDbContext Belritro_saldi,
                              #endregion
                              #region " Security "
                              SECURITY_SALDIART_DbContext Sys_saldi,
                              #endregion
                              #region " Sicilia "
                              SICILIA_MAG_NEWDbContext Sicilia_mag,
                              #endregion
                              #region " Discovery "
                              DISCO_MAG_NEWDbContext Disco_mag,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_MAG_NEW_DbContext Obvovik_mag,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_MAG_NEW_DbContext DORLELIO_mag,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_MAG_NEWDbContext LW_mag,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_MAG_NEWDbContext Belritro_mag,
                              #endregion
                              #region " Security "
                              SECURITY_MAG_NEW_DbContext Sys_mag,
                              #endregion
                              #region " Sicilia "
                              SICILIA_MAGAZZINIDbContext Sicilia_magazzini,
                              #endregion
                              #region " Discovery "
                              DISCO_MAGAZZINIDbContext Disco_magazzini,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_MAGAZZINI_DbContext DORLELIO_magazzini,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_MAGAZZINI_DbContext Obvovik_magazzini,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_MAGAZZINIDbContext LW_magazzini,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_MAGAZZINIDbContext Belritro_magazzini,
                              #endregion
                              #region " Security "
                              SECURITY_MAGAZZINI_DbContext Sys_magazzini,
                              #endregion
                              #region " Sicilia "
                              SICILIA_STO_RAPPDbContext Sicilia_sto_rapp,
                              #endregion
                              #region " Discovery "
                              DISCO_STO_RAPPDbContext Disco_sto_rapp,
                              #endregion
                              #region " Priroza "
                              CALVEBEX_STO_RAPPDbContext Calvebex_sto_rapp,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_STO_RAPPDbContext Lormedex_sto_rapp,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_STO_RAPPDbContext Velridor_sto_rapp,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_STO_RAPP_Dbcontext Telvelio_sto_rapp,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_STO_RAPP_Dbcontext Quanevo_sto_rapp,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_STO_RAPP_DbContext Obvovik_sto_rapp,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_STO_RAPP_DbContext DORLELIO_sto_rapp,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_STO_RAPPDbContext LW_sto_rapp,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_STO_RAPPDbContext Belritro_sto_rapp,
                              #endregion
                              #region " Security "
                              SECURITY_STO_RAPPDbContext Sys_sto_rapp,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CLIENTIDbContext Sicilia_Clienti,
                              #endregion
                              #region " Discovery "
                              DISCO_CLIENTIDbContext Disco_Clienti,
                              #endregion
                              #region " Priroza "
                              CALVEBEX_CLIENTIDbContext Calvebex_Clienti,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_CLIENTIDbContext Lormedex_Clienti,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_CLIENTIDbContext Velridor_Clienti,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_CLIENTI_Dbcontext Telvelio_Clienti,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_CLIENTI_Dbcontext Quanevo_Clienti,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CLIENTI_DbContext Obvovik_Clienti,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CLIENTI_DbContext DORLELIO_Clienti,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CLIENTIDbContext LW_Clienti,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CLIENTIDbContext Belritro_Clienti,
                              #endregion
                              #region " Security "
                              SECURITY_CLIENTI_DbContext Sys_Clienti,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CAUS_RAPPDbContext Sicilia_caus_rapp,
                              #endregion
                              #region " Discovery "
                              DISCO_CAUS_RAPPDbContext Disco_caus_rapp,
                              #endregion
                              #region " Priroza "
                              CALVEBEX_CAUS_RAPPDbContext Calvebex_caus_rapp,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_CAUS_RAPPDbcontext Lormedex_caus_rapp,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_CAUS_RAPPDbcontext Velridor_caus_rapp,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_CAUS_RAPP_Dbcontext Telvelio_caus_rapp,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_CAUS_RAPP_Dbcontext Quanevo_caus_rapp,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CAUS_RAPP_DbContext Obvovik_caus_rapp,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CAUS_RAPP_DbContext DORLELIO_caus_rapp,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CAUS_RAPPDbContext LW_caus_rapp,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CAUS_RAPP_DbContext Belritro_caus_rapp,
                              #endregion
                              #region " Security "
                              SECURITY_CAUS_RAPP_DbContext Sys_caus_rapp,
                              #endregion
                              #region " Sicilia "
                              SICILIA_PAGAMDbContext Sicilia_pagam,
                              #endregion
                              #region " Discovery "
                              DISCO_PAGAMDbContext Disco_pagam,
                              #endregion
                              #region " Priroza "
                              CALVEBEX_PAGAMDbContext Calvebex_pagam,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_PAGAMDbContext Lormedex_pagam,
                              #endregion
                              #region " Velridor "
                              VELRIDOR_PAGAMDbContext Velridor_pagam,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_PAGAM_Dbcontext Telvelio_pagam,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_PAGAM_Dbcontext Quanevo_pagam,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_PAGAM_DbContext Obvovik_pagam,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_PAGAM_DbContext DORLELIO_pagam,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_PAGAMDbContext LW_pagam,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_PAGAMDbContext Belritro_pagam,
                              #endregion
                              #region " Security "
                              SECURITY_PAGAM_DbContext Sys_pagam,
                              #endregion
                              #region " Priroza "
                              CALVEBEX_COMMESSEDbContext Calvebex_comm,
                              #endregion
                              #region " Sicilia "
                              SICILIA_COMMESSEDbContext Sicilia_comm,
                              #endregion
                              #region " Valrano "
                              VALRANO_COMMESSEDbContext Valrano_comm,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_COMMESSEDbContext Lormedex_comm,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_COMMESSE_DbContext Obvovik_comm,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_COMMESSE_DbContext DORLELIO_comm,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_COMMESSEDbContext LW_comm,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_COMMESSEDbContext Belritro_comm,
                              #endregion
                              #region " Security "
                              SECURITY_COMMESSE_DbContext Sys_comm,
                              #endregion
                              #region " Sicilia "
                              SICILIA_TIMBRATUREDbContext Sicilia_timbr,
                              #endregion
                              #region " Valrano "
                              VALRANO_TIMBRATUREDbContext Valrano_timbr,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_TIMBRATURE_DbContext Obvovik_timbr,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_TIMBRATURE_DbContext DORLELIO_timbr,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_TIMBRATUREDbContext LW_timbr,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_TIMBRATUREDbContext Belritro_timbr,
                              #endregion
                              #region " Security "
                              SECURITY_TIMBRATUREDbContext Sys_timbr,
                              #endregion
                              #region " Sicilia "
                              SICILIA_STO_IMPDbContext Sicilia_sto_imp,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_STO_IMP_DbContext Obvovik_sto_imp,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_STO_IMP_DbContext DORLELIO_sto_imp,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_STO_IMPDbContext LW_sto_imp,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_STO_IMPDbContext Belritro_sto_imp,
                              #endregion
                              #region " Security "
                              SECURITY_STO_IMP_DbContext Sys_sto_imp,
                              #endregion
                              #region " Discovery "
                              DISCO_AziendaRifDbContext Disco_azi_coll,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_AZIENDA_RIF_DbContext Obvovik_azi_coll,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_AZIENDA_RIF_DbContext DORLELIO_azi_coll,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_AZIENDARIF_DbContext LW_azi_coll,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_AZIENDA_RIF_DbContext Belritro_azi_coll,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_IMPIANTIDbContext Lormedex_impianti,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_IMPIANTI_Dbcontext Telvelio_impianti,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_IMPIANTI_Dbcontext Quanevo_impianti,
                              #endregion
                              #region " Discovery "
                              DISCO_IMPIANTIDbContext Disco_impianti,
                              #endregion
                              #region " Sicilia "
                              SICILIA_IMPIANTIDbContext Sicilia_impianti,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_IMPIANTI_DbContext Obvovik_impianti,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_IMPIANTI_DbContext DORLELIO_impianti,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_IMPIANTIDbContext LW_impianti,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_IMPIANTIDbContext Belritro_impianti,
                              #endregion
                              #region " Security "
                              SECURITY_IMPIANTI_DbContext Sys_impianti,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_SOSTITUZIONIDbContext Lormedex_sostituzioni,
                              #endregion
                              #region " Telvelio "
                              BRIROVIA_SOSTITUZIONIDbContext Telvelio_sostituzioni,
                              #endregion
                              #region " Quanevo "
                              QUANEVO_SOSTITUZIONIDbcontext Quanevo_sostituzioni,
                              #endregion
                              #region " Discovery "
                              DISCO_SOSTITUZIONIDbcontext Disco_sostituzioni,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_SOSTITUZIONI_DbContext Obvovik_sostituzioni,
                              #endregion
                              #region " Sicilia "
                              SICILIA_SOSTITUZIONI_DbContext Sicilia_sostituzioni,
                              #endregion
                              #region " DORLELIO "
                              DORLELIO_SOSTITUZIONI_DbContext DORLELIO_sostituzioni,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_SOSTITUZIONI_DbContext LW_sostituzioni,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_SOSTITUZIONI_DbContext Belritro_sostituzioni,
                              #endregion
                              #region " Security "
                              SECURITY_SOSTITUZIONI_DbContext Sys_sostituzioni,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_CHIAMATE_TABLE_DbContext Lormedex_chiatable,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CHIAMATE_TABLE_DbContext Obvovik_chiatable,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CHIAMATE_TABLE_DbContext Sicilia_chiatable,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CHIAMATE_TABLE_DbContext Dorlelio_chiatable,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CHIAMATE_TABLE_DbContext LW_chiatable,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CHIAMATE_TABLE_DbContext Belritro_chiatable,
                              #endregion
                              #region " Security "
                              SECURITY_CHIAMATE_TABLE_DbContext Sys_chiatable,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_CHIAMATA_SERIALE_DbContext Lormedex_chiaser,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CHIAMATA_SERIALE_DbContext Obvovik_chiaser,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CHIAMATA_SERIALE_DbContext Sicilia_chiaser,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CHIAMATA_SERIALE_DbContext DORLELIO_chiaser,
                              #endregion
                              #region " Security "
                              SECURITY_CHIAMATA_SERIALE_DbContext Sys_chiaser,
                              #endregion
                              #region " Evredex "
                              LORMEDEX_CHIAMATA_PROG_DbContext Lormedex_chiaprog,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CHIAMATA_PROG_DbContext Obvovik_chiaprog,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CHIAMATA_PROG_DbContext Sicilia_chiaprog,
                              #endregion
                              #region " Security "
                              SECURITY_CHIAMATA_PROG_DbContext Sys_chiaprog,
                              #endregion
                              #region " Sicilia "
                              SICILIA_CPWARN_DbContext Sicilia_cpwarn,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_CPWARN_DbContext Obvovik_cpwarn,
                              #endregion
                              #region " P.M. System "
                              DORLELIO_CPWARN_DbContext DORLELIO_cpwarn,
                              #endregion
                              #region " Lift Web "
                              LIFT_WEB_CPWARN_DbContext LW_cpwarn,
                              #endregion
                              #region " Zalvonor "
                              BELRITRO_CPWARN_DbContext Belritro_cpwarn,
                              #endregion
                              #region " Security "
                              SECURITY_CPWARN_DbContext Sys_cpwarn,
                              #endregion
                              #region " Obvovik "
                              OBVOVIK_COMMESSE_DESC_DbContext Obvovik_commDesc,
                              #endregion
                              #region " Discovery "
                              DISCO_CC_CI_DbContext Disco_ccci,
                              DISCO_CC_CI_Vista_DbContext Disco_ccciView,
                              #endregion
                              #region " LIFT WEB "
                              LIFT_WEB_BUONI_DbContext LW_Buoni,
                              #endregion
                              #region " Security "
                              SECURITY_BUONI_DbContext Sys_Buoni,
                              #endregion
                              #region " VTT "
                              #region Tecnici
                              VT_TECNICI_TABLE_DbContext VT_tectable,
                              VT_TECNICI_DbContext VT_tec,
                              #endregion
                              #region Chiusure
                              VT_CHIUSURE_TABLE_DbContext VT_chiutable,
                              VT_CHIUSURE_DbContext VT_chiu,
                              #endregion
                              #region Anagrafiche
                              VT_CONTI_TABLE_DbContext VT_anagtable,
                              VT_CONTI_DbContext VT_anag,
                              #endregion
                              #region Rapportini (tecnici)
                              VT_RAPP_NEW_TABLE_DbContext VT_rapptable,
                              VT_RAPP_NEW_DbContext VT_rapp,
                              #endregion
                              #region Impianti
                              VT_IMPIANTI_TABLE_DbContext VT_impiatable,
                              VT_IMPIANTI_DbContext VT_impia,
                              VT_IMPIANTI_MANAGER_DbContext VT_impiaMngr,
                              #endregion
                              #region Chiamate
                              VT_CHIAMATE_TABLE_DbContext VT_chiatable,
                              VT_CHIAMATE_DbContext VT_chia,
                              VT_PROGRESSIVI_DbContext VT_progtable,
                              VT_CHIAMATE_MANAGER_DbContext VT_chiaMngr,
                              #endregion
                              #region " Generali "
                              VT_AZIENDA_RIF_DbContext VT_azi,
                              VT_REGISTRAZIONE_DbContext VT_reg,
                              VT_AZIENDE_PRESENTI_DbContext VT_AziPres,
                              VT_COMMESSE_DbContext VT_Comm,
                              VT_COMMESSE_TABLE_DbContext VT_CommTable,
                              VT_COMMESSE_APP_DbContext VT_CommApp,
                              VT_DATI_AZIENDA_DbContext VT_DatiAzienda,
                              #endregion
                              #endregion
                              #region " RAPPORTINI "
                              VT_RAPPORTINI_DbContext VT_Rapportini,
                              #endregion
                              #region " BUONI SUL RAPPORTINO "
                              VT_Buoni_DbContext VT_Buoni,
                              #endregion
                              #region " Virtuale Travel "
                              VT_STO_RAPP_DbContext VT_StoRapp,
                              VT_TIMBRATURE_DbContext VT_timbr
                              #endregion
                              )
        {
            #region ASP.Net.Core
            #region Configurazioni generali
            // Kept as the injected interface and not copied into settings objects here, so each
            // value is read only when an action asks for it. Nothing in the constructor reads
            // configuration, so a missing key only shows up when an action reads it, and the
            // IConfiguration indexer then returns null.
            _configuration = configuration;
            #endregion
            #endregion
            #region Gestione DataContext con Entity Framework
            // Shared contexts that are not tied to any one company.
            _config = config;
            // _config and _tokens are separate instances of different context types, so
            // SaveChanges on one does not persist changes tracked by the other, and a change that
            // spans both needs two saves. The same holds for every pair of fields in this
            // constructor whose types differ.
            _tokens = tokens;
            #region Aziende
            #region Priroza
            // Field names follow the parameter prefix (Calvebex) and not the region label above.
            // Search by this prefix when looking for the endpoints that use these contexts.
            _Calvebex_tecnici = Calvebex_tecnici;
            // The container resolves each parameter by its type alone, so neither the order nor
            // the names of the parameters matter to it. If any one type is not registered,
            // building the controller fails with an InvalidOperationException, and then every
            // action of the controller fails, not just the ones that use that context. The only
            // thing that ties a context to its field is its assignment line.
            _Calvebex_calltec = Calvebex_calltec;
            // The chiusure parameter goes into a field shortened to _chiu, and every company block
            // shortens it the same way, so search for _chiu, not _chiusure, when tracing where
            // these contexts are read.
            _Calvebex_chiu = Calvebex_chiusure;
            // Receiving a context opens no database connection; EF Core opens one only when a
            // query or SaveChanges runs. Holding every company's contexts therefore costs object
            // creation on each request but no round trips until an action uses one.
            _Calvebex_rapp = Calvebex_rapp;
            // The manut parameter is stored as _Calvebex_mp, and each company follows the same
            // renaming, so fields end in _mp while parameters end in _manut.
            _Calvebex_mp = Calvebex_manut;
            // In the parameter list, the tecnici, calltec, rapp, chiusure, manut and prese
            // contexts of Priroza and Evredex sit outside any #region. The Priroza and Evredex
            // labels appear only from the sto_rapp group on, so folding by region hides only part
            // of these two companies.
            _Calvebex_prese = Calvebex_prese;
            // This group and the next three, together with tecnici, calltec, rapp, chiusure, manut
            // and prese, make up the ten groups that every company block here has, except
            // Valrano's.
            _Calvebex_sto_rapp = Calvebex_sto_rapp;
            // The parameter is Calvebex_Clienti with a capital C, but the field is
            // _Calvebex_clienti. C# is case-sensitive, so each must be written exactly as
            // declared. The same shift from capital to lowercase happens in every company block.
            _Calvebex_clienti = Calvebex_Clienti;
            _Calvebex_caus_rapp = Calvebex_caus_rapp;
            _Calvebex_pagam = Calvebex_pagam;
            // comm is the last Priroza context. This constructor gives Priroza no impianti,
            // sostituzioni, call table, component or saldi/mag/magazzini contexts, so Priroza has
            // eleven fields in all.
            _Calvebex_comm = Calvebex_comm;
            #endregion
            #region Evredex
            // The region says Evredex, while types, parameters and fields all use the Lormedex
            // prefix. A search for Evredex in field or type names finds nothing.
            _Lormedex_tecnici = Lormedex_tecnici;
            _Lormedex_calltec = Lormedex_calltec;
            _Lormedex_chiu = Lormedex_chiusure;
            _Lormedex_rapp = Lormedex_rapp;
            _Lormedex_mp = Lormedex_manut;
            _Lormedex_prese = Lormedex_prese;
            _Lormedex_sto_rapp = Lormedex_sto_rapp;
            _Lormedex_clienti = Lormedex_Clienti;
            // The type of this context is spelled LORMEDEX_CAUS_RAPPDbcontext, with a lowercase c,
            // as is Velridor's. A reference to either type must copy that casing exactly.
            _Lormedex_caus_rapp = Lormedex_caus_rapp;
            _Lormedex_pagam = Lormedex_pagam;
            _Lormedex_comm = Lormedex_comm;
            // From here on Evredex has five groups that Priroza lacks: impianti, sostituzioni and
            // the three call contexts below. This makes sixteen Evredex fields, with no cpwarn,
            // component or saldi context.
            _Lormedex_impianti = Lormedex_impianti;
            _Lormedex_sostituzioni = Lormedex_sostituzioni;
            // chiatable, chiaser and chiaprog all three come together only for Evredex, Sicilia,
            // Obvovik and Security. P.M. System has the first two, Lift Web and Zalvonor only
            // chiatable, and the other companies none of them, so call-handling code for another
            // company has fewer of these fields to work with.
            _Lormedex_chiatable = Lormedex_chiatable;
            _Lormedex_chiaser = Lormedex_chiaser;
            _Lormedex_chiaprog = Lormedex_chiaprog;
            #endregion
            #region Sicilia
            // Sicilia's region label matches the type, parameter and field prefixes. Several other
            // blocks do not match in this way, for example Priroza, Evredex, Telvelio and
            // Zalvonor.
            _Sicilia_tecnici = Sicilia_tecnici;
            _Sicilia_calltec = Sicilia_calltec;
            _Sicilia_chiu = Sicilia_chiusure;
            _Sicilia_rapp = Sicilia_rapp;
            _Sicilia_mp = Sicilia_manut;
            _Sicilia_prese = Sicilia_prese;
            // comp and compTable form a pair, the COMPO_IMPIA context and its _TABLE counterpart.
            // This pair, along with saldi, mag and magazzini, exists only for Sicilia, Discovery,
            // Obvovik, P.M. System, Lift Web, Zalvonor and Security.
            _Sicilia_comp = Sicilia_comp;
            _Sicilia_compTable = Sicilia_compTable;
            _Sicilia_saldi = Sicilia_saldi;
            _Sicilia_mag = Sicilia_mag;
            // mag and magazzini are different context types, MAG_NEW and MAGAZZINI, held in
            // separate instances, so a change tracked in _Sicilia_mag is not saved by calling
            // SaveChanges on _Sicilia_magazzini.
            _Sicilia_magazzini = Sicilia_magazzini;
            _Sicilia_sto_rapp = Sicilia_sto_rapp;
            _Sicilia_clienti = Sicilia_Clienti;
            _Sicilia_caus_rapp = Sicilia_caus_rapp;
            _Sicilia_pagam = Sicilia_pagam;
            _Sicilia_comm = Sicilia_comm;
            // Sicilia is one of the blocks with both timbr and sto_imp. Discovery has neither, and
            // Valrano has timbr without sto_imp.
            _Sicilia_timbr = Sicilia_timbr;
            _Sicilia_sto_imp = Sicilia_sto_imp;
            // Sicilia has impianti and sostituzioni but no azi_coll context. Discovery and each
            // block from Obvovik through Zalvonor do have one.
            _Sicilia_impianti = Sicilia_impianti;
            _Sicilia_sostituzioni = Sicilia_sostituzioni;
            _Sicilia_chiatable = Sicilia_chiatable;
            _Sicilia_chiaser = Sicilia_chiaser;
            _Sicilia_chiaprog = Sicilia_chiaprog;
            // cpwarn exists only for Sicilia, Obvovik, P.M. System, Lift Web, Zalvonor and
            // Security. Sicilia's block ends here with twenty-four fields.
            _Sicilia_cpwarn = Sicilia_cpwarn;
            #endregion
            #region Discovery
            // The region label is Discovery, but types, parameters and fields use the Disco
            // prefix. Two more Disco contexts, ccci and its view, are assigned near the end of the
            // constructor rather than in this block.
            _Disco_tecnici = Disco_tecnici;
            _Disco_calltec = Disco_calltec;
            _Disco_chiu = Disco_chiusure;
            _Disco_rapp = Disco_rapp;
            _Disco_mp = Disco_manut;
            _Disco_prese = Disco_prese;
            _Disco_comp = Disco_comp;
            _Disco_compTable = Disco_compTable;
            // Discovery has the component and saldi/mag/magazzini contexts, as Sicilia does. It
            // has no comm, timbr, sto_imp or any of the three call table contexts.
            _Disco_saldi = Disco_saldi;
            _Disco_mag = Disco_mag;
            _Disco_magazzini = Disco_magazzini;
            _Disco_sto_rapp = Disco_sto_rapp;
            _Disco_clienti = Disco_Clienti;
            _Disco_caus_rapp = Disco_caus_rapp;
            _Disco_pagam = Disco_pagam;
            // This context's type is DISCO_AziendaRifDbContext, in mixed case, while the other
            // companies' types use AZIENDA_RIF or AZIENDARIF. A search on one spelling misses the
            // others.
            _Disco_azi_coll = Disco_azi_coll;
            _Disco_impianti = Disco_impianti;
            // The type is DISCO_SOSTITUZIONIDbcontext, with a lowercase c. Discovery's block ends
            // here with eighteen fields.
            _Disco_sostituzioni = Disco_sostituzioni;
            #endregion
            #region Velridor
            // Velridor has only the base set of contexts, with no components, stock, contracts or
            // installations.
            _Velridor_tecnici = Velridor_tecnici;
            _Velridor_calltec = Velridor_calltec;
            _Velridor_chiu = Velridor_chiusure;
            _Velridor_rapp = Velridor_rapp;
            _Velridor_mp = Velridor_manut;
            _Velridor_prese = Velridor_prese;
            _Velridor_sto_rapp = Velridor_sto_rapp;
            _Velridor_clienti = Velridor_Clienti;
            _Velridor_caus_rapp = Velridor_caus_rapp;
            // Velridor ends with pagam. Its ten contexts are exactly the ten groups shared by
            // every block except Valrano, so it has no group that another company lacks.
            _Velridor_pagam = Velridor_pagam;
            #endregion
            #region Valrano
            // Valrano gets three contexts: tecnici, comm and timbr. It has none of the call,
            // report, customer or payment groups, so no _Valrano_calltec or _Valrano_rapp field is
            // set here.
            _Valrano_tecnici = Valrano_tecnici;
            _Valrano_comm = Valrano_comm;
            // This is one of eight timbr contexts set in this constructor, counting the VT one.
            // Valrano's is the only one whose company has no calltec context.
            _Valrano_timbr = Valrano_timbr;
            #endregion
            #region Telvelio
            // The region says Telvelio and the fields use _Telvelio_, but every type in this block
            // carries the BRIROVIA prefix. Look up the BRIROVIA names when opening the model
            // classes.
            _Telvelio_tecnici = Telvelio_tecnici;
            _Telvelio_calltec = Telvelio_calltec;
            _Telvelio_chiu = Telvelio_chiusure;
            _Telvelio_rapp = Telvelio_rapp;
            _Telvelio_mp = Telvelio_manut;
            _Telvelio_prese = Telvelio_prese;
            _Telvelio_sto_rapp = Telvelio_sto_rapp;
            _Telvelio_clienti = Telvelio_Clienti;
            _Telvelio_caus_rapp = Telvelio_caus_rapp;
            _Telvelio_pagam = Telvelio_pagam;
            // Telvelio adds impianti and sostituzioni to the ten shared groups, for twelve
            // contexts, and has no comm. Quanevo below has the same twelve.
            _Telvelio_impianti = Telvelio_impianti;
            // BRIROVIA_SOSTITUZIONIDbContext ends in DbContext. The other BRIROVIA types in this
            // constructor end in _Dbcontext, so a pattern search built on one suffix misses this
            // one.
            _Telvelio_sostituzioni = Telvelio_sostituzioni;
            #endregion
            #region Quanevo
            // Quanevo has the same twelve groups as Telvelio, in the same order, so the two blocks
            // line up one to one. Both blocks end their types in _Dbcontext, except for the
            // sostituzioni context.
            _Quanevo_tecnici = Quanevo_tecnici;
            _Quanevo_calltec = Quanevo_calltec;
            _Quanevo_chiu = Quanevo_chiusure;
            _Quanevo_rapp = Quanevo_rapp;
            _Quanevo_mp = Quanevo_manut;
            _Quanevo_prese = Quanevo_prese;
            _Quanevo_sto_rapp = Quanevo_sto_rapp;
            _Quanevo_clienti = Quanevo_Clienti;
            _Quanevo_caus_rapp = Quanevo_caus_rapp;
            _Quanevo_pagam = Quanevo_pagam;
            // The Quanevo impianti type ends in _Dbcontext, and the sostituzioni type below ends
            // in Dbcontext without the underscore. Each reference must match its declaration
            // exactly.
            _Quanevo_impianti = Quanevo_impianti;
            _Quanevo_sostituzioni = Quanevo_sostituzioni;
            #endregion
            #region Obvovik
            // Obvovik's block is the only one with every group from tecnici through cpwarn,
            // twenty-five contexts in all. Its COMMESSE_DESC context is assigned later, after the
            // VT group.
            _Obvovik_tecnici = Obvovik_tecnici;
            _Obvovik_calltec = Obvovik_calltec;
            _Obvovik_chiu = Obvovik_chiusure;
            _Obvovik_rapp = Obvovik_rapp;
            _Obvovik_mp = Obvovik_manut;
            _Obvovik_prese = Obvovik_prese;
            _Obvovik_comp = Obvovik_comp;
            _Obvovik_compTable = Obvovik_compTable;
            _Obvovik_saldi = Obvovik_saldi;
            _Obvovik_mag = Obvovik_mag;
            _Obvovik_magazzini = Obvovik_magazzini;
            _Obvovik_sto_rapp = Obvovik_sto_rapp;
            _Obvovik_clienti = Obvovik_Clienti;
            _Obvovik_caus_rapp = Obvovik_caus_rapp;
            _Obvovik_pagam = Obvovik_pagam;
            _Obvovik_comm = Obvovik_comm;
            _Obvovik_timbr = Obvovik_timbr;
            _Obvovik_sto_imp = Obvovik_sto_imp;
            // Obvovik's azi_coll type is OBVOVIK_AZIENDA_RIF_DbContext. Obvovik has this context
            // together with the full set of three call contexts, which no other company has.
            _Obvovik_azi_coll = Obvovik_azi_coll;
            _Obvovik_impianti = Obvovik_impianti;
            _Obvovik_sostituzioni = Obvovik_sostituzioni;
            _Obvovik_chiatable = Obvovik_chiatable;
            _Obvovik_chiaser = Obvovik_chiaser;
            _Obvovik_chiaprog = Obvovik_chiaprog;
            _Obvovik_cpwarn = Obvovik_cpwarn;
            #endregion
            #region P.M. System (DORLELIO)
            // Field casing is mixed in this block: _Dorlelio_ for the first four fields and for the
            // call table, _DORLELIO_ for the rest.
            _Dorlelio_tecnici = Dorlelio_tecnici;
            _Dorlelio_calltec = Dorlelio_calltec;
            _Dorlelio_chiu = Dorlelio_chiusure;
            _Dorlelio_rapp = Dorlelio_rapp;
            // The parameter changes casing at the same point as the field. DORLELIO_manut feeds
            // _DORLELIO_mp, while Dorlelio_chiusure above feeds _Dorlelio_chiu, so the parameter
            // and the field in each line share the same casing.
            _DORLELIO_mp = DORLELIO_manut;
            _DORLELIO_prese = DORLELIO_prese;
            // In the parameter list, this company's contexts fall under regions labelled P.M.
            // System, P.M.System and, for sostituzioni, DORLELIO. The labels are only editor
            // folds, so the type prefix DORLELIO is the one to search for.
            _DORLELIO_comp = DORLELIO_comp;
            _DORLELIO_compTable = DORLELIO_compTable;
            _DORLELIO_saldi = DORLELIO_saldi;
            _DORLELIO_mag = DORLELIO_mag;
            _DORLELIO_magazzini = DORLELIO_magazzini;
            _DORLELIO_sto_rapp = DORLELIO_sto_rapp;
            _DORLELIO_clienti = DORLELIO_Clienti;
            _DORLELIO_caus_rapp = DORLELIO_caus_rapp;
            _DORLELIO_pagam = DORLELIO_pagam;
            _DORLELIO_comm = DORLELIO_comm;
            _DORLELIO_timbr = DORLELIO_timbr;
            _DORLELIO_sto_imp = DORLELIO_sto_imp;
            // P.M. System has azi_coll, as do Discovery, Obvovik, Lift Web and Zalvonor. Sicilia
            // and Security do not.
            _DORLELIO_azi_coll = DORLELIO_azi_coll;
            _DORLELIO_impianti = DORLELIO_impianti;
            _DORLELIO_sostituzioni = DORLELIO_sostituzioni;
            // This is the only assignment in the block that keeps the _Dorlelio_ casing after the first
            // four. The fields for serial and warnings use _DORLELIO_.
            _Dorlelio_chiatable = Dorlelio_chiatable;
            _DORLELIO_chiaser = DORLELIO_chiaser;
            // This block has no progressive context, unlike the Sicilia, Obvovik and Security
            // blocks. Its warnings context is still assigned.
            _DORLELIO_cpwarn = DORLELIO_cpwarn;
            #endregion
            #region Lift Web
            // The region is Lift Web and the types are LIFT_WEB_, while parameters and fields use
            // LW_. The LW_Buoni context is assigned near the end of the constructor, apart from
            // this block.
            _LW_tecnici = LW_tecnici;
            _LW_calltec = LW_calltec;
            _LW_chiu = LW_chiusure;
            _LW_rapp = LW_rapp;
            _LW_mp = LW_manut;
            _LW_prese = LW_prese;
            _LW_comp = LW_comp;
            _LW_compTable = LW_compTable;
            _LW_saldi = LW_saldi;
            _LW_mag = LW_mag;
            _LW_magazzini = LW_magazzini;
            _LW_sto_rapp = LW_sto_rapp;
            _LW_clienti = LW_Clienti;
            _LW_caus_rapp = LW_caus_rapp;
            _LW_pagam = LW_pagam;
            _LW_comm = LW_comm;
            _LW_timbr = LW_timbr;
            _LW_sto_imp = LW_sto_imp;
            // This type is LIFT_WEB_AZIENDARIF_DbContext, without the underscore inside
            // AZIENDA_RIF that the Obvovik, P.M. System and Zalvonor types have.
            _LW_azi_coll = LW_azi_coll;
            _LW_impianti = LW_impianti;
            _LW_sostituzioni = LW_sostituzioni;
            // Lift Web has chiatable but no chiaser or chiaprog. Zalvonor below has the same set.
            _LW_chiatable = LW_chiatable;
            _LW_cpwarn = LW_cpwarn;
            #endregion
            #region Zalvonor
            // The region says Zalvonor, while types, parameters and fields use Belritro. This
            // block has the same twenty-three groups as Lift Web, in the same order, but no Buoni
            // context.
            _Belritro_tecnici = Belritro_tecnici;
            _Belritro_calltec = Belritro_calltec;
            _Belritro_chiu = Belritro_chiusure;
            _Belritro_rapp = Belritro_rapp;
            _Belritro_mp = Belritro_manut;
            _Belritro_prese = Belritro_prese;
            _Belritro_comp = Belritro_comp;
            _Belritro_compTable = Belritro_compTable;
            _Belritro_saldi = Belritro_saldi;
            _Belritro_mag = Belritro_mag;
            _Belritro_magazzini = Belritro_magazzini;
            _Belritro_sto_rapp = Belritro_sto_rapp;
            _Belritro_clienti = Belritro_Clienti;
            // The type here is BELRITRO_CAUS_RAPP_DbContext, with an underscore before DbContext,
            // unlike most BELRITRO types such as BELRITRO_PAGAMDbContext.
            _Belritro_caus_rapp = Belritro_caus_rapp;
            _Belritro_pagam = Belritro_pagam;
            _Belritro_comm = Belritro_comm;
            _Belritro_timbr = Belritro_timbr;
            _Belritro_sto_imp = Belritro_sto_imp;
            _Belritro_azi_coll = Belritro_azi_coll;
            _Belritro_impianti = Belritro_impianti;
            _Belritro_sostituzioni = Belritro_sostituzioni;
            _Belritro_chiatable = Belritro_chiatable;
            _Belritro_cpwarn = Belritro_cpwarn;
            #endregion
            #region Security
            // The region is Security, the types are SECURITY_, and parameters and fields use Sys_.
            // Security has every group from tecnici through cpwarn except azi_coll, plus a Buoni
            // context assigned at the very end.
            _Sys_tecnici = Sys_tecnici;
            _Sys_calltec = Sys_calltec;
            _Sys_chiu = Sys_chiusure;
            _Sys_rapp = Sys_rapp;
            _Sys_mp = Sys_manut;
            _Sys_prese = Sys_prese;
            _Sys_comp = Sys_comp;
            _Sys_compTable = Sys_compTable;
            _Sys_saldi = Sys_saldi;
            _Sys_mag = Sys_mag;
            _Sys_magazzini = Sys_magazzini;
            _Sys_sto_rapp = Sys_sto_rapp;
            _Sys_clienti = Sys_Clienti;
            _Sys_caus_rapp = Sys_caus_rapp;
            _Sys_pagam = Sys_pagam;
            _Sys_comm = Sys_comm;
            _Sys_timbr = Sys_timbr;
            _Sys_sto_imp = Sys_sto_imp;
            _Sys_impianti = Sys_impianti;
            _Sys_sostituzioni = Sys_sostituzioni;
            _Sys_chiatable = Sys_chiatable;
            // Security keeps both chiaser and chiaprog, so its call contexts match those of
            // Evredex, Sicilia and Obvovik.
            _Sys_chiaser = Sys_chiaser;
            _Sys_chiaprog = Sys_chiaprog;
            _Sys_cpwarn = Sys_cpwarn;
            #endregion
            #region VT Virtuale Travel
            // Two parameters of the same technicians context type are injected here, and both are
            // kept (_VT_tecnici and _VT_tec). Both hold the request's one scoped instance, so
            // changes tracked through one are visible and saved through the other.
            _VT_tecnici = VT_tecnici;
            // This group keeps table contexts and view or manager contexts in pairs per area.
            _VT_tectable = VT_tectable;
            // In the parameter list, VT_tecnici sits in the P.M. System region next to
            // Dorlelio_tecnici, while VT_tec sits in the VTT Tecnici region. _VT_tectable holds
            // the separate VT_TECNICI_TABLE_DbContext type.
            _VT_tec = VT_tec;
            _VT_chiutable = VT_chiutable;
            _VT_chiu = VT_chiu;
            _VT_anagtable = VT_anagtable;
            _VT_anag = VT_anag;
            _VT_rapptable = VT_rapptable;
            _VT_rapp = VT_rapp;
            _VT_impiatable = VT_impiatable;
            _VT_impia = VT_impia;
            // Impianti have three VT contexts: the TABLE type, the plain one and a MANAGER type.
            // They are separate types and instances, so SaveChanges on one does not save changes
            // tracked in another.
            _VT_impiaMngr = VT_impiaMngr;
            _VT_chiatable = VT_chiatable;
            _VT_chia = VT_chia;
            // The progressive context belongs to this group's calls.
            _VT_progtable = VT_progtable;
            // Calls likewise spread over four VT contexts of different types, TABLE, plain,
            // PROGRESSIVI and MANAGER. A change that touches a call and its progressive therefore
            // takes a save on each context involved.
            _VT_chiaMngr = VT_chiaMngr;
            // VT has its own azienda contexts, separate from the azi_coll fields of the other
            // companies: AZIENDA_RIF, AZIENDE_PRESENTI and DATI_AZIENDA, with REGISTRAZIONE in
            // between.
            _VT_azi = VT_azi;
            _VT_reg = VT_reg;
            _VT_AziPres = VT_AziPres;
            // Commesse for VT come in three types: plain, TABLE and APP. Each is a distinct
            // instance, unlike the single comm field of the other companies.
            _VT_Comm = VT_Comm;
            _VT_CommTable = VT_CommTable;
            _VT_CommApp = VT_CommApp;
            _VT_DatiAzienda = VT_DatiAzienda;
            // VT_Rapportini comes from the RAPPORTINI region and VT_Buoni from the BUONI SUL
            // RAPPORTINO region of the parameter list, both outside VTT, yet both are assigned in
            // this block. VT's report data therefore spans _VT_rapptable, _VT_rapp, _VT_Rapportini
            // and _VT_StoRapp.
            _VT_Rapportini = VT_Rapportini;
            _VT_Buoni = VT_Buoni;
            _VT_StoRapp = VT_StoRapp;
            // VT_timbr is the last parameter and has no trailing comma. A parameter added after it
            // in the list needs a comma added after VT_timbr first.
            _VT_timbr = VT_timbr;
            #endregion
            #region LIFT WEB
            // _LW_Buoni is set here, not in the Lift Web block above. A check of that block for
            // every _LW_ field must also look here, and the same goes for the three assignments
            // below.
            _LW_Buoni = LW_Buoni;
            #endregion
            #region Obvovik
            // _Obvovik_commDesc, a COMMESSE_DESC context, is a different type from _Obvovik_comm,
            // so the two track their changes separately and need separate saves.
            _Obvovik_commDesc = Obvovik_commDesc;
            #endregion
            #region Discovery
            // Discovery's CC_CI context and its Vista counterpart form a pair that no other
            // company has. They are distinct types, so changes tracked through one are not saved
            // by SaveChanges on the other.
            _Disco_ccci = Disco_ccci;
            _Disco_ccciView = Disco_ccciView;
            #endregion
            #region Security
            // This is the last assignment. A field left out of this body stays null, the C#
            // default for a reference field, and fails only when an action first uses it. A direct
            // call with a null argument is stored as is, because nothing here checks for null.
            _Sys_Buoni = Sys_Buoni;
            #endregion
            #endregion
            #endregion
        }
        #endregion
    }
}
