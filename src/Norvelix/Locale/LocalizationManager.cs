using System;
using System.Collections.Generic;
using Norvelix.Core;
using UnityEngine;

namespace Norvelix.Locale
{
    /// <summary>
    /// Reads a tab-separated table whose first row is "id" and the language codes, and gives each
    /// id's text in the current language. The first language is the default.
    /// </summary>
    public class LocalizationManager : CavSystem
    {
        public TextAsset m_table;

        private readonly Dictionary<string, string[]> m_texts = new Dictionary<string, string[]>();
        private string[] m_languages;

        public string Lang { get; set; }

        public override void InitSystem()
        {
            var rows = m_table.text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            m_languages = rows[0].Split('\t');
            for (int i = 1; i < rows.Length; i++)
            {
                var cells = rows[i].Split('\t');
                m_texts[cells[0]] = cells;
            }
            Lang = m_languages[1];
        }

        /// <summary>
        /// An id with no text in the current language is returned as it is.
        /// </summary>
        public string GetLocalizedText(string id)
        {
            var column = Array.IndexOf(m_languages, Lang);
            if (column > 0 && m_texts.TryGetValue(id, out var cells) && column < cells.Length)
            {
                return cells[column];
            }
            return id;
        }

        public virtual void Show(bool flag)
        {
        }
    }
}
