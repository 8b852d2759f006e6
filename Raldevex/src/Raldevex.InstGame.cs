/*
 * Reads and writes bundle files. Each file is UTF-16 text holding a JSON object with a "bundle"
 * entry for a DocBundleInfo and a "cell" array of DocBundleData entries, and either part may be
 * stored as DES-encrypted strings. The static LoadStageInfo methods return only the bundle part.
 * Load and Load2 hand the bundle, then each cell, then a completion signal to the callbacks set
 * beforehand, so the Set methods must run before loading. Attach feeds plain cells through the
 * same cell callback, and Save writes the plain layout that the unencrypted readers accept.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using Raldevex.Encrypt;
using SimpleJSON;

namespace Raldevex
{
    public class InstGame
    {
        /// <summary>
        /// Filled by Load2 only when a bundle callback is set, and then passed to that callback;
        /// the same instance is reused on every load.
        /// </summary>
        public DocBundleInfo info = new DocBundleInfo();
        internal CallbackInfo callback_bundle_load;
        internal CallbackCell callback_cell;
        internal CallbackLoaded callback_loaded;

        public void SetCallbackInfo(CallbackInfo callback)
        {
            this.callback_bundle_load = callback;
        }

        public void SetCallbackData(CallbackCell callback)
        {
            this.callback_cell = callback;
        }

        public void SetCallbackLoaded(CallbackLoaded callback)
        {
            this.callback_loaded = callback;
        }

        /// <summary>
        /// Returns false with a null document when the file is missing; otherwise the whole file is
        /// read as UTF-16, the encoding Save writes, and LoadStageInfo_json decides the result.
        /// </summary>
        public static bool LoadStageInfo_file(string _file_name, bool encrypted, out DocBundleInfo _doc)
        {
            if (System.IO.File.Exists(_file_name) == false) {
                _doc = null;
                return false;
            }

            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            System.IO.TextReader reader = new System.IO.StreamReader(_file_name, encoding);
            string json = reader.ReadToEnd();
            reader.Dispose();

            return LoadStageInfo_json(json, encrypted, out _doc);
        }

        /// <summary>
        /// Returns true whenever the top-level text parses to a node. With encrypted set, "bundle"
        /// must hold a string that decrypts to JSON text, and that text is parsed a second time
        /// before Initialize.
        /// </summary>
        public static bool LoadStageInfo_json(string _json, bool encrypted, out DocBundleInfo _doc)
        {
            Raldevex.Encrypt.DES des = new Raldevex.Encrypt.DES();

            _doc = null;
            
            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(_json);
            if (node != null)
            {
                _doc = new DocBundleInfo();
                if (encrypted)
                {
                    _doc.Initialize(SimpleJSON.JSONNode.Parse(des.Decrypt((string)node["bundle"])));
                }
                else
                {
                    _doc.Initialize(node["bundle"]);
                }

            }
            return (_doc != null);
        }

        /// <summary>
        /// False means only that the file is missing; once the file exists, Load2 decides the
        /// result.
        /// </summary>
        public bool Load(string file_path, bool encrypted)
        {
            if (System.IO.File.Exists(file_path) == false) return false;

            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            System.IO.TextReader reader = new System.IO.StreamReader(file_path, encoding);
            string json = reader.ReadToEnd();
            reader.Dispose();

            return this.Load2(json, encrypted);
        }

        /// <summary>
        /// Always returns true and fires callback_loaded even when parsing yields no node, so
        /// callers learn that loading finished but not whether it succeeded.
        /// </summary>
        public bool Load2(string _json, bool encrypted)
        {
            Raldevex.Encrypt.DES des = new Raldevex.Encrypt.DES();

            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(_json);
            if (node != null)
            {
                //DocBundleInfo
                if (this.callback_bundle_load != null)
                {
                    // The bundle is decoded only when a bundle callback is registered; without
                    // one, info keeps its previous contents.
                    if (encrypted)
                    {
                        this.info.Initialize(SimpleJSON.JSONNode.Parse(des.Decrypt((string)node["bundle"])));
                    }
                    else
                    {
                        this.info.Initialize(node["bundle"]);
                    }
                    this.callback_bundle_load(this.info);
                }

                //DocBundleData
                foreach (SimpleJSON.JSONNode _node in node["cell"].AsArray)
                {
                    // With no cell callback, the loop still walks the array but skips each entry
                    // without decoding it.
                    if (this.callback_cell != null)
                    {
                        DocBundleData cell = new DocBundleData();
                        if (encrypted)
                        {
                            // In encrypted files every array element is a string that is decrypted
                            // and parsed on its own, separately from the bundle.
                            cell.Initialize(SimpleJSON.JSONNode.Parse(des.Decrypt((string)_node)));
                        }
                        else
                        {
                            cell.Initialize(_node);
                        }
                        this.callback_cell(cell);
                    }
                }
            }
            if (this.callback_loaded != null)
            {
                this.callback_loaded();
            }
            return true;
        }

        public bool Attach(string file_path)
        {
            if (System.IO.File.Exists(file_path) == false) return false;

            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            System.IO.TextReader reader = new System.IO.StreamReader(file_path, encoding);
            string json = reader.ReadToEnd();
            reader.Dispose();

            return this.Attach2(json);
        }

        /// <summary>
        /// Unlike Load2, this never decrypts cells, ignores the bundle and does not fire
        /// callback_loaded; the result is always true.
        /// </summary>
        public bool Attach2(string _json)
        {

            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(_json);
            if (node != null)
            {

                //DocBundleData
                foreach (SimpleJSON.JSONNode _node in node["cell"].AsArray)
                {
                    if (this.callback_cell != null)
                    {
                        DocBundleData cell = new DocBundleData();
                        cell.Initialize(_node);

                        this.callback_cell(cell);
                    }
                }
            }
            return true;
        }



        /// <summary>
        /// Overwrites file_path in UTF-16 and never encrypts, so its output is read back with
        /// encrypted set to false.
        /// </summary>
        public void Save(string file_path, DocBundleInfo _info, List<DocBundleData> _data_list)
        {
            System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            System.IO.TextWriter writer = new System.IO.StreamWriter(file_path, false, encoding);

            writer.WriteLine("{");
            writer.Write("\t\"bundle\":");
            // The bundle and each cell are written through their own ToString, so the file's inner
            // layout is whatever those methods produce.
            writer.Write(_info.ToString());
            writer.WriteLine(",");
            writer.WriteLine("\t\"cell\":[");
            foreach (DocBundleData data in _data_list)
            {
                writer.Write("\t");
                writer.Write(data.ToString());
                writer.WriteLine(", ");
            }
            writer.WriteLine("\t],");

            writer.WriteLine("}");
            writer.Dispose();
        }
    }
}
