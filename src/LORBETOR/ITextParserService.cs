/*
 * Declares a contract for parsing one text line and matching a product name against a set of
 * existing names.
 */
using System.Collections.Generic;

namespace LORBETOR._4;

public interface ITextParserService
{
    ParsedItem Parse(string line);
    string MatchProduct(string inputUrunAdi, IEnumerable<string> existingProducts);
}
