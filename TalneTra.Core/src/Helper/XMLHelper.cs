/*
 * Turns the SOAP answers of the booking services into model objects or plain strings. Each public
 * method parses the whole text with XDocument.Parse, finds the wanted elements at any depth with
 * Elements, and copies the text of their direct children into fields with Value. Operations that
 * answer with a single string go through Result instead. A missing child leaves its field null
 * rather than failing, while text that is not well-formed XML makes XDocument.Parse throw.
 */
using TalneTra.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalneTra.Core.Helper
{
    /// <summary>
    /// Reads the SOAP answers of the booking services by local element name, whatever their
    /// namespaces.
    /// </summary>
    public static class XMLHelper
    {
        /// <summary>
        /// Builds one PartenzaItem for each "item" element found anywhere in the answer, in
        /// document order.
        /// </summary>
        public static List<PartenzaItem> parseXMLPartenze(string xml)
        {
            return Elements(XDocument.Parse(xml), "item").Select(e =>
            {
                // ShowAlert is true only when its text equals "true" in any letter case; a missing
                // element or any other text gives false.
                var partenza = new PartenzaItem
                {
                    DescriptionPortoPartenza = Value(e, "DescriptionPortoPartenza"),
                    DescriptionPortoArrivo = Value(e, "DescriptionPortoArrivo"),
                    DataPartenza = Value(e, "DataPartenza"),
                    OraPartenza = Value(e, "OraPartenza"),
                    OraArrivo = Value(e, "OraArrivo"),
                    Mezzo = Value(e, "Mezzo"),
                    Stato = Value(e, "Stato"),
                    Link = Value(e, "Link"),
                    PublishDate = Value(e, "PublishDate"),
                    ShowAlert = string.Equals(Value(e, "ShowAlert"), "true", StringComparison.OrdinalIgnoreCase)
                };
                string image = Value(e, "Image");
                // Image is assigned only when it is present and non-empty, so an empty or missing
                // Image keeps the property's initial value.
                if (!string.IsNullOrEmpty(image))
                    partenza.Image = image;
                return partenza;
            }).ToList();
        }

        public static List<NewsItem> parseXMLNews(string xml)
        {
            // Unlike the other fields, a missing Image becomes "" here instead of null.
            return Elements(XDocument.Parse(xml), "item").Select(e => new NewsItem
            {
                DataNews = Value(e, "DataNews"),
                Titolo = Value(e, "Titolo"),
                TitoloBreve = Value(e, "TitoloBreve"),
                Description = Value(e, "Description"),
                DescriptionBreve = Value(e, "DescriptionBreve"),
                Allegato = Value(e, "Allegato"),
                Image = Value(e, "Image") ?? ""
            }).ToList();
        }

        /// <summary>
        /// An unknown number gives an empty result, hence an item without CodAbbonato.
        /// </summary>
        public static AbbonatoItem parseXmlGetInfoAbbonato(string xml)
        {
            // When no GetInfoAbbonatoResult exists, result is null and Value returns null for
            // every field, so no exception is thrown.
            var result = Elements(XDocument.Parse(xml), "GetInfoAbbonatoResult").FirstOrDefault();
            return new AbbonatoItem
            {
                Nome = Value(result, "Nome"),
                Cognome = Value(result, "Cognome"),
                CodAbbonato = Value(result, "CodAbbonato"),
                DataInizio = Value(result, "DataInizio"),
                DataFine = Value(result, "DataFine"),
                Tratta = Value(result, "Tratta"),
                TipoAbbonamento = Value(result, "TipoAbbonamento")
            };
        }

        public static string parseXmlFineVerificaAbbonato(string xml)
        {
            // Gives the text of the first ChiudiVerificaAbbonatoResult element, or "" when the
            // answer has none.
            return Result(xml, "ChiudiVerificaAbbonato");
        }

        /// <summary>
        /// This returns the GetCorseResult text as a string; parseXmlGetCorseAbbonato, whose name
        /// differs only in letter case, reads the Corsa elements into a list.
        /// </summary>
        public static string parseXMLGetCorseAbbonato(string xml)
        {
            return Result(xml, "GetCorse");
        }

        public static string parseXmlUltimoBigliettoEmesso(string xml)
        {
            return Result(xml, "UltimoBigliettoEmesso");
        }

        public static List<PartenzaAbbonatoItem> parseXmlGetCorseAbbonato(string xml)
        {
            // One PartenzaAbbonatoItem for each "Corsa" element at any depth, in document order.
            return Elements(XDocument.Parse(xml), "Corsa").Select(e => new PartenzaAbbonatoItem
            {
                PortoPartenza = Value(e, "PortoPartenza"),
                PortoDestinazione = Value(e, "PortoDestinazione"),
                Mezzo = Value(e, "Mezzo"),
                DataPartenza = Value(e, "DataPartenza"),
                oraPartenza = Value(e, "oraPartenza"),
                oraArrivo = Value(e, "oraArrivo"),
                codCorsa = Value(e, "codCorsa"),
                Image = Value(e, "Image")
            }).ToList();
        }

        static IEnumerable<XElement> Elements(XContainer container, string localName)
        {
            // Matches on the local name only and at every depth, so an element with the same name
            // nested inside a match is returned too.
            return container.Descendants().Where(e => e.Name.LocalName == localName);
        }

        static string Value(XElement parent, string localName)
        {
            // Looks only at direct children and takes the first match; a null parent or a missing
            // child gives null.
            return parent?.Elements().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;
        }

        static string Result(string xml, string operation)
        {
            // The element searched is the operation name plus "Result", e.g. "GetCorse" gives
            // "GetCorseResult"; a missing element gives "".
            return Elements(XDocument.Parse(xml), operation + "Result").FirstOrDefault()?.Value ?? "";
        }
    }
}
