namespace TalneTra.Maui.Resources.Languages {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Shared {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Shared() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalneTra.Maui.Resources.Languages.Shared", typeof(Shared).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite da questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string abbonatiDallevia {
            get {
                return ResourceManager.GetString("abbonatiDallevia", resourceCulture);
            }
        }
        
        internal static string accediMsg {
            get {
                return ResourceManager.GetString("accediMsg", resourceCulture);
            }
        }
        
        internal static string accediMsg2 {
            get {
                return ResourceManager.GetString("accediMsg2", resourceCulture);
            }
        }
        
        internal static string accediMsg3 {
            get {
                return ResourceManager.GetString("accediMsg3", resourceCulture);
            }
        }
        
        internal static string accediMsg4 {
            get {
                return ResourceManager.GetString("accediMsg4", resourceCulture);
            }
        }
        
        internal static string accediMsg5 {
            get {
                return ResourceManager.GetString("accediMsg5", resourceCulture);
            }
        }
        
        internal static string accediMsg6 {
            get {
                return ResourceManager.GetString("accediMsg6", resourceCulture);
            }
        }
        
        internal static string Aiuto {
            get {
                return ResourceManager.GetString("Aiuto", resourceCulture);
            }
        }
        
        internal static string Annulla {
            get {
                return ResourceManager.GetString("Annulla", resourceCulture);
            }
        }
        
        internal static string areaRiservata {
            get {
                return ResourceManager.GetString("areaRiservata", resourceCulture);
            }
        }
        
        internal static string Associa {
            get {
                return ResourceManager.GetString("Associa", resourceCulture);
            }
        }
        
        internal static string Attenzione {
            get {
                return ResourceManager.GetString("Attenzione", resourceCulture);
            }
        }
        
        internal static string biglietterieDiScalo {
            get {
                return ResourceManager.GetString("biglietterieDiScalo", resourceCulture);
            }
        }
        
        internal static string Cellulare {
            get {
                return ResourceManager.GetString("Cellulare", resourceCulture);
            }
        }
        
        internal static string Chiudi {
            get {
                return ResourceManager.GetString("Chiudi", resourceCulture);
            }
        }
        
        internal static string CMDescrizione {
            get {
                return ResourceManager.GetString("CMDescrizione", resourceCulture);
            }
        }
        
        internal static string Codice {
            get {
                return ResourceManager.GetString("Codice", resourceCulture);
            }
        }
        
        internal static string CodiceNonValido {
            get {
                return ResourceManager.GetString("CodiceNonValido", resourceCulture);
            }
        }
        
        internal static string confermaViaggio {
            get {
                return ResourceManager.GetString("confermaViaggio", resourceCulture);
            }
        }
        
        internal static string confermaViaggioMsg {
            get {
                return ResourceManager.GetString("confermaViaggioMsg", resourceCulture);
            }
        }
        
        internal static string ConnessioneAssente {
            get {
                return ResourceManager.GetString("ConnessioneAssente", resourceCulture);
            }
        }
        
        internal static string Contatti {
            get {
                return ResourceManager.GetString("Contatti", resourceCulture);
            }
        }
        
        internal static string corsePrenotate {
            get {
                return ResourceManager.GetString("corsePrenotate", resourceCulture);
            }
        }
        
        internal static string dettagli {
            get {
                return ResourceManager.GetString("dettagli", resourceCulture);
            }
        }
        
        internal static string Documentazione {
            get {
                return ResourceManager.GetString("Documentazione", resourceCulture);
            }
        }
        
        internal static string Errore {
            get {
                return ResourceManager.GetString("Errore", resourceCulture);
            }
        }
        
        internal static string ErroreImprevisto {
            get {
                return ResourceManager.GetString("ErroreImprevisto", resourceCulture);
            }
        }
        
        internal static string erroreInvioSMS {
            get {
                return ResourceManager.GetString("erroreInvioSMS", resourceCulture);
            }
        }
        
        internal static string filtraPorto {
            get {
                return ResourceManager.GetString("filtraPorto", resourceCulture);
            }
        }
        
        internal static string Flotta {
            get {
                return ResourceManager.GetString("Flotta", resourceCulture);
            }
        }
        
        internal static string giorno {
            get {
                return ResourceManager.GetString("giorno", resourceCulture);
            }
        }
        
        internal static string Hello {
            get {
                return ResourceManager.GetString("Hello", resourceCulture);
            }
        }
        
        internal static string indirizzoSitoWeb {
            get {
                return ResourceManager.GetString("indirizzoSitoWeb", resourceCulture);
            }
        }
        
        internal static string indirizzoWhisteBlowing {
            get {
                return ResourceManager.GetString("indirizzoWhisteBlowing", resourceCulture);
            }
        }
        
        internal static string infoMyAreaMsg {
            get {
                return ResourceManager.GetString("infoMyAreaMsg", resourceCulture);
            }
        }
        
        internal static string inseritaIL {
            get {
                return ResourceManager.GetString("inseritaIL", resourceCulture);
            }
        }
        
        internal static string Invia {
            get {
                return ResourceManager.GetString("Invia", resourceCulture);
            }
        }
        
        internal static string logOutMsg {
            get {
                return ResourceManager.GetString("logOutMsg", resourceCulture);
            }
        }
        
        internal static string mioViaggio {
            get {
                return ResourceManager.GetString("mioViaggio", resourceCulture);
            }
        }
        
        internal static string NessuaPartenza {
            get {
                return ResourceManager.GetString("NessuaPartenza", resourceCulture);
            }
        }
        
        internal static string NessunaAppMsg {
            get {
                return ResourceManager.GetString("NessunaAppMsg", resourceCulture);
            }
        }
        
        internal static string NessunaNews {
            get {
                return ResourceManager.GetString("NessunaNews", resourceCulture);
            }
        }
        
        internal static string nessunaPartenzaMyArea {
            get {
                return ResourceManager.GetString("nessunaPartenzaMyArea", resourceCulture);
            }
        }
        
        internal static string noViaggiPredisposti {
            get {
                return ResourceManager.GetString("noViaggiPredisposti", resourceCulture);
            }
        }
        
        internal static string noViaggiPredispostiOggi {
            get {
                return ResourceManager.GetString("noViaggiPredispostiOggi", resourceCulture);
            }
        }
        
        internal static string ora {
            get {
                return ResourceManager.GetString("ora", resourceCulture);
            }
        }
        
        internal static string PaginaAcquista {
            get {
                return ResourceManager.GetString("PaginaAcquista", resourceCulture);
            }
        }
        
        internal static string PaginaDocumentazione {
            get {
                return ResourceManager.GetString("PaginaDocumentazione", resourceCulture);
            }
        }
        
        internal static string PaginaFlotta {
            get {
                return ResourceManager.GetString("PaginaFlotta", resourceCulture);
            }
        }
        
        internal static string Partenze {
            get {
                return ResourceManager.GetString("Partenze", resourceCulture);
            }
        }
        
        internal static string partenzeDel {
            get {
                return ResourceManager.GetString("partenzeDel", resourceCulture);
            }
        }
        
        internal static string passaggiGiornalieri {
            get {
                return ResourceManager.GetString("passaggiGiornalieri", resourceCulture);
            }
        }
        
        internal static string passaggiMensili {
            get {
                return ResourceManager.GetString("passaggiMensili", resourceCulture);
            }
        }
        
        internal static string prenota {
            get {
                return ResourceManager.GetString("prenota", resourceCulture);
            }
        }
        
        internal static string Profilo {
            get {
                return ResourceManager.GetString("Profilo", resourceCulture);
            }
        }
        
        internal static string Raggiungici {
            get {
                return ResourceManager.GetString("Raggiungici", resourceCulture);
            }
        }
        
        internal static string richiestaCodice {
            get {
                return ResourceManager.GetString("richiestaCodice", resourceCulture);
            }
        }
        
        internal static string Riferimenti {
            get {
                return ResourceManager.GetString("Riferimenti", resourceCulture);
            }
        }
        
        internal static string sede {
            get {
                return ResourceManager.GetString("sede", resourceCulture);
            }
        }
        
        internal static string selezionaTratta {
            get {
                return ResourceManager.GetString("selezionaTratta", resourceCulture);
            }
        }
        
        internal static string ServiziBiglietteria {
            get {
                return ResourceManager.GetString("ServiziBiglietteria", resourceCulture);
            }
        }
        
        internal static string serviziPMR {
            get {
                return ResourceManager.GetString("serviziPMR", resourceCulture);
            }
        }
        
        internal static string si {
            get {
                return ResourceManager.GetString("si", resourceCulture);
            }
        }
        
        internal static string sitoWeb {
            get {
                return ResourceManager.GetString("sitoWeb", resourceCulture);
            }
        }
        
        internal static string smsPageBtnHoSMS {
            get {
                return ResourceManager.GetString("smsPageBtnHoSMS", resourceCulture);
            }
        }
        
        internal static string smsPageBtnRichiedi {
            get {
                return ResourceManager.GetString("smsPageBtnRichiedi", resourceCulture);
            }
        }
        
        internal static string smsPageMsg1 {
            get {
                return ResourceManager.GetString("smsPageMsg1", resourceCulture);
            }
        }
        
        internal static string smsPageMsg2 {
            get {
                return ResourceManager.GetString("smsPageMsg2", resourceCulture);
            }
        }
        
        internal static string smsPageMsg3 {
            get {
                return ResourceManager.GetString("smsPageMsg3", resourceCulture);
            }
        }
        
        internal static string smsPageMsg4 {
            get {
                return ResourceManager.GetString("smsPageMsg4", resourceCulture);
            }
        }
        
        internal static string smsPageMsg5 {
            get {
                return ResourceManager.GetString("smsPageMsg5", resourceCulture);
            }
        }
        
        internal static string smsPageMsg6 {
            get {
                return ResourceManager.GetString("smsPageMsg6", resourceCulture);
            }
        }
        
        internal static string smsPageMsg7 {
            get {
                return ResourceManager.GetString("smsPageMsg7", resourceCulture);
            }
        }
        
        internal static string smsPageMsg8 {
            get {
                return ResourceManager.GetString("smsPageMsg8", resourceCulture);
            }
        }
        
        internal static string TestoCallCenter {
            get {
                return ResourceManager.GetString("TestoCallCenter", resourceCulture);
            }
        }
        
        internal static string TestoCallCenterHome {
            get {
                return ResourceManager.GetString("TestoCallCenterHome", resourceCulture);
            }
        }
        
        internal static string TestoHomeETicket {
            get {
                return ResourceManager.GetString("TestoHomeETicket", resourceCulture);
            }
        }
        
        internal static string TestoHomeNews {
            get {
                return ResourceManager.GetString("TestoHomeNews", resourceCulture);
            }
        }
        
        internal static string TestoHomePartenze {
            get {
                return ResourceManager.GetString("TestoHomePartenze", resourceCulture);
            }
        }
        
        internal static string tratta {
            get {
                return ResourceManager.GetString("tratta", resourceCulture);
            }
        }
        
        internal static string Tutte {
            get {
                return ResourceManager.GetString("Tutte", resourceCulture);
            }
        }
        
        internal static string ultimoTicket {
            get {
                return ResourceManager.GetString("ultimoTicket", resourceCulture);
            }
        }
        
        internal static string viaggioPredispostoMsg {
            get {
                return ResourceManager.GetString("viaggioPredispostoMsg", resourceCulture);
            }
        }
    }
}
