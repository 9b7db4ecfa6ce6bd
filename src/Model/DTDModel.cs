/*
 * Turns DTD text, either given as a string or read from a file path, into a one-item collection
 * holding a DocumentDTD, wrapped in a SolutionItemDTO. Both Load overloads build a TextReader and
 * hand it to Parse. Parse scans line by line, adds the XML declaration, and joins a "<!"
 * declaration across lines until it ends with ">". It then picks the element, attribute-list or
 * entity node by the declaration's keyword. When parsing throws, the error is shown in a message
 * box and the collection comes back empty.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.DTD;

namespace FuzzyDALREBEX.Model
{
    // LOAD

    static class DTDModel
    {
        /// <summary>
        /// Text held in storage is tagged as DB storage, with "DTD" as its source in place of a
        /// path.
        /// </summary>
        public static SolutionItemDTO Load(string text, string name)
        {
            SolutionItemDTO solutionItem = null;

            // The text goes through UTF-8, which StreamReader reads back by default, so non-ASCII
            // characters are kept.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(text);

            MemoryStream memStream = new MemoryStream(data);
            TextReader tr = new StreamReader(memStream);
            ObservableCollection<object> structure = Parse(tr, name);
            solutionItem = new SolutionItemDTO(StorageType.DB, name, "DTD", structure);
            return solutionItem;
        }

        public static SolutionItemDTO Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBox.Show("File doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
            SolutionItemDTO solutionItem = null;
            TextReader tr = new StreamReader(fileName);
            // Keeps the text after the last backslash as the display name, so "C:\\dtd\\books.dtd"
            // gives "books.dtd". A path with no backslash gives -1 + 1 = 0 and is kept whole.
            string name = fileName.Substring(fileName.LastIndexOf("\\")+1);
            ObservableCollection<object> structure = Parse(tr, name);
            solutionItem = new SolutionItemDTO(StorageType.File, name, fileName, structure);
            return solutionItem;
        }

        private static ObservableCollection<object> Parse(TextReader tr, string name)
        {

            ObservableCollection<object> rootCollection = new ObservableCollection<object>();

            try
            {

                DocumentDTD document = new DocumentDTD(name);

                string line;
                string node;

                // Each line is trimmed, so indented declarations and trailing spaces are read too.
                while ((line = tr.ReadLine()?.Trim()) != null)
                {
                    // Skipping lines shorter than two characters also keeps the Substring(0, 2)
                    // check below in range.
                    if (line.Length < 2)
                    {
                        continue;
                    }

                    if (line.StartsWith("<?xml", StringComparison.Ordinal))
                    {
                        document.Children.Add(GetDeclaration(document, line));
                    }
                    else if (line.Substring(0, 2) == "<!")
                    {
                        // A declaration spread over lines is rebuilt with newlines, so "<!ELEMENT
                        // a" followed by "(b)>" becomes "<!ELEMENT a\n(b)>" before it is parsed.
                        while (line.Substring(line.Length - 1, 1) != ">")
                        {
                            line += "\n" + tr.ReadLine().Trim();
                        }
                        // The keyword is the text before the first space, or the whole text when it
                        // has none; other kinds, such as comments, are read and dropped.
                        int index = line.IndexOf(" ");
                        switch (node = line.Substring(0, index < 0 ? line.Length : index))
                        {
                            case "<!ELEMENT":
                                document.Children.Add(new ElementDTD(document, line));
                                break;
                            case "<!ATTLIST":
                                document.Children.Add(new AttlistDTD(document, line));
                                break;
                            case "<!ENTITY":
                                document.Children.Add(new EntityDTD(document, line));
                                break;
                        }
                    }
                }
                tr.Close();
                // The document is added only after the whole reader has been consumed.
                rootCollection.Add(document);
            }
            catch (Exception e)
            {
                // Any failure drops the partly built document, so the caller gets an empty
                // collection.
                MessageBox.Show(e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                tr.Close();
            }

            return rootCollection;
        }

        /// <summary>
        /// Missing attributes reach the CommonModel converters as empty strings.
        /// </summary>
        static DeclarationDTO GetDeclaration(object parent, string line)
        {
            string version = GetAttributeValue("version", line);
            string encoding = GetAttributeValue("encoding", line);
            string standalone = GetAttributeValue("standalone", line);
            return new DeclarationDTO(parent, version, CommonModel.GetDeclarationEncoding(encoding), CommonModel.GetDeclarationStandalone(standalone));
        }

        /// <summary>
        /// Finds the first occurrence of the name and returns the text between the next pair of
        /// double quotes. For example, "encoding" in &lt;?xml version="1.0" encoding="UTF-8"?&gt;
        /// gives "UTF-8". A match at position 0, a missing name or a value with no double quotes
        /// after the name returns "".
        /// </summary>
        static string GetAttributeValue(string attributeName, string text)
        {
            try
            {
                string returnValue = "";
                int searchIndex = text.IndexOf(attributeName);
                if (searchIndex > 0)
                {
                    int beginIndex = text.IndexOf("\"", searchIndex) + 1;
                    int endIndex = text.IndexOf("\"", beginIndex);
                    if (beginIndex > 0 && endIndex > 0 && endIndex > beginIndex)
                    {
                        returnValue = text.Substring(beginIndex, endIndex - beginIndex);
                    }
                }
                return returnValue;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
