/*
 * Talks to two SOAP services over HTTP. One service sits under hostSito and returns the next
 * departures and the news. The other sits under hostBooking and handles subscriber lookup, the
 * start and close of a subscriber verification, trip lists and the last ticket issued. Each method
 * builds its envelope as text, fills in the values, posts it with a fresh HttpClient and passes
 * the reply text to an XMLHelper parser. The two host fields are the only shared state and are
 * read on every call. A non-success HTTP reply becomes null for object results and the status name
 * for string results, while exceptions from the network or the parsers reach the caller.
 */
using TalneTra.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TalneTra.Core.Helper
{
    public static class BookingHelper
    {
        /// <summary>
        /// Base address of the booking service. It ends in a slash because each booking method
        /// appends a relative path with no leading slash. It is public and writable, so changing it
        /// moves every later booking call.
        /// </summary>
        public static string hostBooking = "https://booking.dallevia.it/";
        /// <summary>
        /// Base address of the site service, used the same way by GetPartenze and GetNews.
        /// </summary>
        public static string hostSito = "https://www.dallevia.it/";

        /// <summary>
        /// Returns the parsed departures from port porto in language lang, or null when the HTTP
        /// status is not a success.
        /// </summary>
        public static async Task<List<PartenzaItem>> GetPartenze(string porto, string lang)
        {
            try
            {
                var url = hostSito + "soap/server/ProssimePartenzeMulti.php";
                // porto and lang are concatenated into the envelope as given. A null value adds
                // nothing and leaves the element empty.
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?><soapenv:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:ser=""http://www.dallevia.it/soap/server"">" +
         "<soapenv:Header/>" +
         "<soapenv:Body>" +
            @"    <ser:ProssimePartenzeMulti soapenv:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" +
               @"       <PortoPartenza xsi:type=""xsd:string"">" + porto + "</PortoPartenza>" +
               @"       <Lingua xsi:type=""xsd:string"">" + lang + "</Lingua>" +
            "    </ser:ProssimePartenzeMulti>" +
         " </soapenv:Body>" +
      "</soapenv:Envelope>";
                using (var client = new HttpClient())
                {
                    // The site service gets a fixed SOAPAction value and the application/soap+xml
                    // content type, unlike the booking calls below.
                    client.DefaultRequestHeaders.Add("SOAPAction", "Action");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "application/soap+xml");
                    // PostAsync throws on a network failure or a timeout, and that exception
                    // passes through the catch to the caller.
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        // Whatever XMLHelper.parseXMLPartenze returns is handed back unchanged.
                        return XMLHelper.parseXMLPartenze(responseXML);
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Rethrows, so a network or parser error reaches the caller instead of becoming a
                // null result.
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same steps as GetPartenze with only the language in the envelope, and the
        /// reply is parsed by XMLHelper.parseXMLNews.
        /// </summary>
        public static async Task<List<NewsItem>> GetNews(string lang)
        {
            try
            {
                var url = hostSito + "soap/server/GetNews.php";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?> <soapenv:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:ser=""http://www.dallevia.it/soap/server"">  <soapenv:Header/>  <soapenv:Body> <ser:GetNews soapenv:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> <Lingua xsi:type=""xsd:string"">" + lang + "</Lingua>" +
 @" </ser:GetNews></soapenv:Body> </soapenv:Envelope>";
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("SOAPAction", "Action");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "application/soap+xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        return XMLHelper.parseXMLNews(responseXML);
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //BOOKING CHECKING

        // GetInfoAbbonato
        public static async Task<AbbonatoItem> GetInfoAbbonamentoByCellulare(string cellulare)
        {
            try
            {
                // Looks up a subscriber by mobile number with the GetInfoAbbonato operation and
                // returns the parsed record, or null on a non-success status. Every booking call
                // posts to this one endpoint and differs only in its body and SOAPAction.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                            <GetInfoAbbonato xmlns=""http://www.torlero.it/"">
                                              <cellulare>_CELLULARE_</cellulare>
                                            </GetInfoAbbonato>
                                          </soap:Body>
                                        </soap:Envelope>";
                // string.Replace swaps the placeholder for the number. A null number removes the
                // placeholder, so an empty element is sent.
                soapRequest = soapRequest.Replace("_CELLULARE_", cellulare);
                using (var client = new HttpClient())
                {
                    // Host is set explicitly to the same server name that hostBooking points at.
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    // The SOAPAction is the service namespace followed by the operation name, and
                    // it matches the element inside the body. The two are kept in step in every
                    // booking method.
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/GetInfoAbbonato");
                    // Booking calls send text/xml in UTF-8, the SOAP 1.1 content type.
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        AbbonatoItem abb = XMLHelper.parseXmlGetInfoAbbonato(responseXML);
                        // The record is stamped with the number used for the lookup, so callers
                        // get that number back alongside the parsed fields.
                        abb.Cellulare = cellulare;
                        return abb;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //IniziaVerificaAbbonato 
        public static async Task<string> IniziaVerificaAbbonato(string cellulare, string codiceAbbonato)
        {
            try
            {


                // Starts a verification for a subscription code and a phone number. The result
                // string carries the outcome: empty on success, KO when the reply mentions an
                // error, otherwise the HTTP status name.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                           <IniziaVerificaAbbonato xmlns =""http://www.torlero.it/"" soap:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> 
                                              <codiceAbbonamento>_CODABBONATO_</codiceAbbonamento>
                                              <telefono>_CELLULARE_</telefono>
                                            </IniziaVerificaAbbonato>   
                                          </soap:Body>
                                        </soap:Envelope>";
                // The placeholders are replaced one after the other. Each value goes in as given,
                // and a null value leaves its element empty.
                soapRequest = soapRequest.Replace("_CODABBONATO_", codiceAbbonato);
                soapRequest = soapRequest.Replace("_CELLULARE_", cellulare);
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/IniziaVerificaAbbonato");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        // The check lowercases the whole reply first, so Error or ERROR anywhere
                        // in it also yields KO. The reply is not parsed any further.
                        if (responseXML.ToLower().Contains("error"))
                        {
                            return "KO";
                        }
                        // An empty string, not null, signals success to the caller.
                        return "";
                    }
                    else
                    {
                        // The status enum's name, for example NotFound for 404 or
                        // InternalServerError for 500.
                        return response.StatusCode.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //FineVerificaAbbonato
        public static async Task<string> FineVerificaAbbonato(string cellulare, string codiceAbbonato, string codiceVerifica)
        {
            try
            {


                // Sends the ChiudiVerificaAbbonato operation with the same code and phone that
                // IniziaVerificaAbbonato takes, plus a verification code. On success it returns
                // the string from XMLHelper.parseXmlFineVerificaAbbonato, otherwise the HTTP
                // status name. Callers receive both kinds of answer in the same string.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                           <ChiudiVerificaAbbonato xmlns =""http://www.torlero.it/"" soap:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> 
                                              <codiceAbbonamento>_CODABBONATO_</codiceAbbonamento>
                                              <telefono>_CELLULARE_</telefono>
                                              <codiceVerifica>_CODVERIFICA_</codiceVerifica>
                                            </ChiudiVerificaAbbonato>
                                          </soap:Body>
                                        </soap:Envelope>";
                soapRequest = soapRequest.Replace("_CODABBONATO_", codiceAbbonato);
                soapRequest = soapRequest.Replace("_CELLULARE_", cellulare);
                // The verification code is inserted last. Like the other two values, it goes in
                // without any change.
                soapRequest = soapRequest.Replace("_CODVERIFICA_", codiceVerifica);
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/ChiudiVerificaAbbonato");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        return XMLHelper.parseXmlFineVerificaAbbonato(responseXML);
                    }
                    else
                    {
                        return response.StatusCode.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //GetCorseAbbonato
        public static async Task<string> GetCorseAbbonato(string codAbb, string DataInizio, string DataFine)
        {
            try
            {


                // Lists the trips of a subscription between two dates through the GetCorse
                // operation. The dates are sent exactly as passed, so matching the service's
                // format is up to the caller. It returns the string from
                // XMLHelper.parseXMLGetCorseAbbonato, or the HTTP status name.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                           <GetCorse xmlns =""http://www.torlero.it/"" soap:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> 
                                              <codiceAbbonamento>_CODABBONATO_</codiceAbbonamento>
                                              <dataInizio>_DATAINIZIO_</dataInizio>
                                              <dataFine>_DATAFINE_</dataFine>
                                            </GetCorse>
                                          </soap:Body>
                                        </soap:Envelope>";
                soapRequest = soapRequest.Replace("_CODABBONATO_", codAbb);
                soapRequest = soapRequest.Replace("_DATAINIZIO_", DataInizio);
                soapRequest = soapRequest.Replace("_DATAFINE_", DataFine);
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/GetCorse");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        // This parser, written parseXML, is a different method from the parseXml
                        // one used by the two-argument overload below.
                        return XMLHelper.parseXMLGetCorseAbbonato(responseXML);
                    }
                    else
                    {
                        return response.StatusCode.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //UltimoBigliettoEmesso
        public static async Task<string> UltimoBigliettoEmesso(string codAbbonato)
        {
            try
            {


                // Asks for the last ticket issued on a subscription and returns the parser's
                // string, or the HTTP status name on failure.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                           <UltimoBigliettoEmesso xmlns =""http://www.torlero.it/"" soap:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> 
                                              <codiceAbbonamento>_CODABBONATO_</codiceAbbonamento>
                                            </UltimoBigliettoEmesso>
                                          </soap:Body>
                                        </soap:Envelope>";
                soapRequest = soapRequest.Replace("_CODABBONATO_", codAbbonato);
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/UltimoBigliettoEmesso");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        // Only the body text is passed on, and the response headers are not read.
                        return XMLHelper.parseXmlUltimoBigliettoEmesso(responseXML);
                    }
                    else
                    {
                        return response.StatusCode.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //GetCorseAbbonato
        public static async Task<List<PartenzaAbbonatoItem>> GetCorseAbbonato(string codAbbonato, string porto)
        {
            try
            {


                // Overload chosen by argument count. With a subscription code and a departure port
                // it sends CorseCompatibiliDa for today. It returns PartenzaAbbonatoItem entries
                // from parseXmlGetCorseAbbonato, or null on a non-success status.
                var url = hostBooking + "TicketCheckIn/TicketCheckIn.asmx";
                // Today is the device's local date, written as a four-digit year, then month and
                // day, joined by hyphens.
                var oggi = DateTime.Today.ToString("yyyy-MM-dd");
                string soapRequest = @"<?xml version=""1.0"" encoding=""utf-8""?>
                                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                                          <soap:Body>
                                           <CorseCompatibiliDa xmlns =""http://www.torlero.it/"" soap:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/""> 
                                              <codiceAbbonamento>_CODABBONATO_</codiceAbbonamento>
                                              <data>_TODAY_</data>
                                              <portoPartenza>_PORTO_</portoPartenza>
                                            </CorseCompatibiliDa>
                                          </soap:Body>
                                        </soap:Envelope>";
                soapRequest = soapRequest.Replace("_CODABBONATO_", codAbbonato);
                soapRequest = soapRequest.Replace("_TODAY_", oggi);
                soapRequest = soapRequest.Replace("_PORTO_", porto);
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Host", "booking.dallevia.it");
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.torlero.it/CorseCompatibiliDa");
                    var content = new StringContent(soapRequest, Encoding.UTF8, "text/xml");
                    HttpResponseMessage response = await client.PostAsync(url, content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseXML = await response.Content.ReadAsStringAsync();
                        return XMLHelper.parseXmlGetCorseAbbonato(responseXML);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
