/*
 * Turns script text into on-screen message records and history pages around a single TextSheet.
 * The constructor reads sizes and positions from SheetParams and builds five TextFormats (speaker,
 * message, ruby, after-ruby, newline) that differ in size, wait and continuation. SetText picks a
 * format by mode, adds the string to the sheet and records the [text, mode] pair in messages,
 * which the telop coroutines and AppendHistory receive. ResetMessages instead rebuilds the sheet
 * from stored History entries, one slot per entry, at positions taken from the config's button
 * groups. The lines counter links successive normal lines so each one gets one more leading
 * newline.
 */
namespace caltevia.frame
{

    [global::System.Serializable]
    public class MessageManager
    {
        protected caltevia.CalteviaSystem system;

        protected caltevia.TextSheet text;

        /// <summary>
        /// Last non-empty speaker passed to SetText. It may hold a display name and a character key
        /// joined by '&gt;'.
        /// </summary>
        protected string speaker__ = string.Empty;

        /// <summary>
        /// Boo list of two-element lists [text, mode], one per SetText call. The same list object
        /// is passed to the telop updaters and to the history frame.
        /// </summary>
        protected Boo.Lang.List messages = new Boo.Lang.List();

        /// <summary>
        /// SetText shows and colours a speaker only when this equals "speak".
        /// </summary>
        protected string format__ = string.Empty;

        public string Speaker
        {
            get
            {
                return speaker__;
            }
            set
            {
                speaker__ = value;
            }
        }

        public Boo.Lang.List Messages
        {
            get
            {
                return messages;
            }
            set
            {
                messages = value;
            }
        }

        public string Format
        {
            get
            {
                return format__;
            }
            set
            {
                format__ = value;
            }
        }

        /// <summary>
        /// These defaults are replaced in the constructor, which reads LineWidth, FontSize and
        /// LineHeight from config.Others in both branches.
        /// </summary>
        protected int LineWidth = 650;

        protected int LineHeight = 26;

        public int FontSize = 24;

        /// <summary>
        /// Stays {0, 0} when config.Others has no FontOffset entry.
        /// </summary>
        public int[] FontOffset = new int[] { 0, 0 };

        public global::caltevia.TextFormat speakerformat;

        public global::caltevia.TextFormat messageformat;

        public global::caltevia.TextFormat rubyformat;

        public global::caltevia.TextFormat afterrubyformat;

        public global::caltevia.TextFormat newlineformat;

        /// <summary>
        /// AppendHistory passes this to the history frame as it is.
        /// </summary>
        public string voicesrc = string.Empty;

        protected dalverex.SheetParams config;

        /// <summary>
        /// Number of normal-mode lines added since clear() or since the previous ResetMessages
        /// slot. The n-th such line is prefixed with n-1 newlines.
        /// </summary>
        protected int lines;

        /// <summary>
        /// Per-slot int[] positions for speaker names and message bodies, used by ResetMessages.
        /// They are assigned only when config.Others has no MessageLocation entry.
        /// </summary>
        protected Boo.Lang.List speakerLocations;

        protected Boo.Lang.List messageLocations;

        public MessageManager(global::caltevia.CalteviaSystem system, dalverex.SheetParams config)
        {
            this.system = system;
            this.text = new global::caltevia.TextSheet(system);
            // The sheet starts with a single-space record, which clear() removes.
            text.Add(" ");
            this.config = config;
            // With a MessageLocation entry the whole sheet is moved to that point. Without one,
            // slot positions are read from ButtonGroups for ResetMessages instead.
            if ((Boo.Lang.Runtime.RuntimeServices.op_Member("MessageLocation", ((System.Collections.IDictionary)config.Others))))
            {
                int[] mlocation = ((((System.Collections.Hashtable)config.Others)["MessageLocation"] as int[]));
                this.LineWidth = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["LineWidth"]))));
                this.FontSize = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["FontSize"]))));
                this.LineHeight = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["LineHeight"]))));
                if ((Boo.Lang.Runtime.RuntimeServices.op_Member("FontOffset", ((System.Collections.IDictionary)config.Others))))
                    this.FontOffset = ((((System.Collections.Hashtable)config.Others)["FontOffset"] as int[]));
                this.text.RecordSet.Location = dalverex.MathModule.single2Vector2(mlocation);
            }
            else
            {
                this.LineWidth = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["LineWidth"]))));
                this.FontSize = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["FontSize"]))));
                this.LineHeight = ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)config.Others)["LineHeight"]))));
                if ((Boo.Lang.Runtime.RuntimeServices.op_Member("FontOffset", ((System.Collections.IDictionary)config.Others))))
                    this.FontOffset = ((((System.Collections.Hashtable)config.Others)["FontOffset"] as int[]));
                this.speakerLocations = ((((System.Collections.Hashtable)config.ButtonGroups)["Speakers"] as Boo.Lang.List));
                this.messageLocations = ((((System.Collections.Hashtable)config.ButtonGroups)["Messages"] as Boo.Lang.List));
            }
            this.text.RecordSet.Center = dalverex.MathModule.single2Vector2(app.config.CenterPosition);
            // speakerformat is placed at (10, -34) and has no Wait, so the name is not delayed
            // like message text. Each initializer runs before Init, so Scaling follows the
            // FontHeight set here.
            this.speakerformat = new global::caltevia.TextFormat()
            {
                Location = new global::SlimDX.Vector2((float)(10), (float)(-34)),
                LineWidth = ((double)(this.LineWidth)),
                FontHeight = ((int)(this.FontSize)),
                Offset = dalverex.MathModule.single2Vector2(this.FontOffset),
                Speaking = ((bool)(false))
            }.Init();
            this.messageformat = new global::caltevia.TextFormat()
            {
                LineWidth = ((double)(this.LineWidth)),
                FontHeight = ((int)(this.FontSize)),
                Offset = dalverex.MathModule.single2Vector2(this.FontOffset),
                Wait = ((int)(Dalverex.Config.Current.TextWait)),
                Speaking = ((bool)(false))
            }.Init();
            // Ruby text uses half the font size with integer division (24 or 25 both give 12),
            // which halves its Scaling relative to messageformat. It sets no Wait.
            this.rubyformat = new global::caltevia.TextFormat()
            {
                LineWidth = ((double)(this.LineWidth)),
                FontHeight = ((int)(this.FontSize / 2)),
                Offset = dalverex.MathModule.single2Vector2(this.FontOffset),
                Continuation = ((global::Dalverex.Drawing.ContinuationPositions)(2)),
                Speaking = ((bool)(false))
            }.Init();
            // After-ruby and newline formats keep the message size and wait but use continuation
            // values 3 and 4. SetText uses them for text following ruby and for second and later
            // normal lines.
            this.afterrubyformat = new global::caltevia.TextFormat()
            {
                LineWidth = ((double)(this.LineWidth)),
                FontHeight = ((int)(this.FontSize)),
                Offset = dalverex.MathModule.single2Vector2(this.FontOffset),
                Continuation = ((global::Dalverex.Drawing.ContinuationPositions)(3)),
                Wait = ((int)(Dalverex.Config.Current.TextWait)),
                Speaking = ((bool)(false))
            }.Init();
            this.newlineformat = new global::caltevia.TextFormat()
            {
                LineWidth = ((double)(this.LineWidth)),
                FontHeight = ((int)(this.FontSize)),
                Offset = dalverex.MathModule.single2Vector2(this.FontOffset),
                Continuation = ((global::Dalverex.Drawing.ContinuationPositions)(4)),
                Wait = ((int)(Dalverex.Config.Current.TextWait)),
                Speaking = ((bool)(false))
            }.Init();
        }

        public void update()
        {
            text.update();
        }

        public void draw()
        {
            text.draw();
        }

        /// <summary>
        /// The sheet swaps in the current system font and rebuilds its glyphs on the next update().
        /// </summary>
        public void updateconfig()
        {
            text.OnChangeFont();
        }

        /// <summary>
        /// Empties the sheet, restarts line numbering and forgets the speaker. The messages list
        /// keeps its entries.
        /// </summary>
        public void clear()
        {
            this.text.Clear();
            this.lines = 0;
            this.Speaker = string.Empty;
        }

        public dalverex.Coroutine build_telop2(int wait)
        {
            // Passes the sheet, the messages list object and messageformat to the updater that the
            // coroutine wraps.
            return new dalverex.Coroutine(new TypicalUpdater.create_telop2(this.text, this.messages, this.messageformat, wait));
        }

        public dalverex.Coroutine build_telop3(int wait)
        {
            return new dalverex.Coroutine(new TypicalUpdater.create_telop3(this.text, this.messages, this.messageformat, wait));
        }

        /// <summary>
        /// Clears Updated and rebuilds at once, so text added by SetText gets its glyphs now
        /// instead of waiting for another invalidation.
        /// </summary>
        public void show_instant()
        {
            this.text.ShouldBeUpdated();
            this.text.update();
        }

        /// <summary>
        /// Only messageformat and afterrubyformat change. Ruby and newline formats keep their wait,
        /// and strings already added keep the wait that was copied into them.
        /// </summary>
        public void SetMessageWait(int wait)
        {
            this.afterrubyformat.Wait = wait;
            this.messageformat.Wait = wait;
        }

        public void SetSpeaker(string speaker)
        {
            this.text.Add(speaker, this.speakerformat);
        }

        /// <summary>
        /// Sets the text colour of both message and speaker formats. Their footer colours were
        /// fixed by Init and are not recomputed.
        /// </summary>
        public void SetMessageColor(global::System.Drawing.Color color)
        {
            global::caltevia.TextFormat messageformat = this.messageformat;
            messageformat.TextColor = this.speakerformat.TextColor = color;
        }

        /// <summary>
        /// An empty speaker keeps the previous one. On the first line of a "speak" page in normal
        /// mode, the stored speaker is split at '&gt;' into the shown name and a character key,
        /// e.g. "Name&gt;key"; a '&gt;' at index 0 does not split. The key picks the colour from
        /// CharacterVoices through CharMap when character colouring is on, otherwise white. The
        /// name is added as a speaker record before the message.
        /// </summary>
        public void SetText(string message, string speaker, string mode)
        {
            global::caltevia.frame.MessageManager self_ = this;
            Dalverex.Scripting.CalteviaTrace.Verbose((("SetText:[" + speaker) + ("] [" + message)) + "]");
            if ((speaker != (string.Empty)))
                self_.Speaker = speaker;
            if ((self_.lines == 0))
                if ((((self_.Format == "speak") && (mode == "normal"))))
                {
                    speaker = self_.Speaker;
                    string character = speaker;
                    if ((speaker.IndexOf('>') > 0))
                    {
                        character = speaker.Substring(speaker.IndexOf('>') + 1);
                        speaker = speaker.Substring(0, speaker.IndexOf('>'));
                    }
                    System.Drawing.Color speakercolor;
                    if ((Dalverex.Config.Current.UseCharacterColorText && (Boo.Lang.Runtime.RuntimeServices.op_Member(character, ((System.Collections.IDictionary)app.config.CharMap)))))
                    {
                        Dalverex.VolumeInfomation[] cvs = Dalverex.Config.Current.CharacterVoices;
                        // NormalizeArrayIndex makes a negative CharMap value count back from the
                        // end of CharacterVoices.
                        speakercolor = cvs[(Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(cvs, Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)app.config.CharMap)[character]))))].Color;
                    }
                    else
                        speakercolor = System.Drawing.Color.White;
                    self_.SetMessageColor(speakercolor);
                    self_.SetSpeaker(speaker);
                }
                else
                {
                    // This else belongs to the inner condition, so colours go back to white only
                    // on a first line that is not a speaking normal line; later lines leave
                    // colours alone.
                    self_.messageformat.TextColor = self_.speakerformat.TextColor = System.Drawing.Color.White;
                }
            // Every call is recorded, even one whose mode adds nothing to the sheet.
            self_.messages.Add(new Boo.Lang.List(new object[] { message, mode }, true));
            if ((mode == "newline"))
                self_.text.Add(("\n" + message), self_.messageformat);
            if ((mode == "normal"))
            {
                // The first normal line uses messageformat. Later ones use newlineformat with one
                // newline per earlier line, e.g. the third gets two.
                if ((self_.lines == 0))
                    self_.text.Add(message, self_.messageformat);
                else
                    self_.text.Add(((Boo.Lang.Runtime.RuntimeServices.op_Multiply("\n", self_.lines)) + message), self_.newlineformat);
                self_.lines += 1;
            }
            if ((mode == "ruby"))
                self_.text.Add(message, self_.rubyformat);
            if ((mode == "a-ruby"))
                self_.text.Add(message, self_.afterrubyformat);
        }

        /// <summary>
        /// Rebuilds the sheet as cnt slots. Slot i uses speaker location i, message location i and
        /// history entry -(history_back_count + cnt) + i. Negative indices count from the end of
        /// the Boo list, so cnt 3 with back count 0 gives the last three entries oldest first, and
        /// back count 2 gives -5, -4, -3. Each slot's voice button is shown only when its entry has
        /// a voice. lines is reset after each slot but not before the first.
        /// </summary>
        public void ResetMessages(Boo.Lang.List<global::caltevia.frame.History> histories, int cnt, int fontsize, int history_back_count, Boo.Lang.List<dalverex.Button> voice_buttons)
        {
            this.text.Clear();
            System.Drawing.Color speakcolor;
            for (int i = 0; (i < cnt); i++)
            {
                int sindex = i;
                int hindex = (0 - history_back_count - cnt) + sindex;
                int[] sloc = ((speakerLocations[sindex] as int[]));
                // tf is messageformat itself, not a copy. The speaker string still lands at sloc
                // because Add copies the location into its record before messageformat.Location is
                // moved to mloc below.
                global::caltevia.TextFormat tf = messageformat;
                tf.Location = dalverex.MathModule.single2Vector2(sloc);
                tf.TextColor = System.Drawing.Color.White;
                global::caltevia.frame.History history = ((histories[hindex] as global::caltevia.frame.History));
                string speaker = ((history.speaker as string));
                voice_buttons[sindex].Visible = false;
                if ((!(string.IsNullOrEmpty(histories[hindex].voice))))
                    voice_buttons[sindex].Visible = true;
                if ((!(string.IsNullOrEmpty(speaker))))
                {
                    string character = speaker;
                    if ((speaker.IndexOf('>') > 0))
                    {
                        character = speaker.Substring(speaker.IndexOf('>') + 1);
                        speaker = speaker.Substring(0, speaker.IndexOf('>'));
                    }
                    // Names of eight or more characters are split in the middle with a newline and
                    // an ideographic space; a 9-character name breaks after its fourth character.
                    if ((speaker.Length >= 8))
                    {
                        int sep = speaker.Length / 2;
                        speaker = ((((speaker.Substring(0, sep) + ("\n" + "\x3000"))) + speaker.Substring(sep)));
                    }
                    if ((Dalverex.Config.Current.UseCharacterColorText && (Boo.Lang.Runtime.RuntimeServices.op_Member(character, ((System.Collections.IDictionary)app.config.CharMap)))))
                    {
                        Dalverex.VolumeInfomation[] cvs = Dalverex.Config.Current.CharacterVoices;
                        speakcolor = cvs[(Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(cvs, Boo.Lang.Runtime.RuntimeServices.UnboxInt32((((System.Collections.Hashtable)app.config.CharMap)[character]))))].Color;
                    }
                    else
                        speakcolor = System.Drawing.Color.White;
                    tf.TextColor = speakcolor;
                    text.Add((speaker).ToString(), tf);
                }
                else
                    speakcolor = System.Drawing.Color.White;
                int[] mloc = ((messageLocations[sindex] as int[]));
                newlineformat.Location = dalverex.MathModule.single2Vector2(mloc);
                // This replaces the messages field itself, so after the loop Messages holds the
                // last slot's deserialized list.
                messages = dalverex.SerializeSupport.DeSerialize<global::Boo.Lang.List>(history.message_p);
                messageformat.Location = dalverex.MathModule.single2Vector2(mloc);
                // Same mode handling as SetText, except that newline, ruby and after-ruby text
                // take the slot's speaker colour. Normal lines take it through tf, which is
                // messageformat.
                foreach (global::Boo.Lang.List line in messages)
                {
                    string ln = ((line[0] as string));
                    string mode = ((line[1] as string));
                    if ((mode == "newline"))
                    {
                        this.messageformat.TextColor = speakcolor;
                        text.Add(("\n" + ln), messageformat);
                    }
                    if ((mode == "normal"))
                    {
                        if ((this.lines == 0))
                            text.Add(ln, messageformat);
                        else
                            text.Add(((Boo.Lang.Runtime.RuntimeServices.op_Multiply("\n", this.lines)) + ln), newlineformat);
                        this.lines += 1;
                    }
                    if ((mode == "ruby"))
                    {
                        rubyformat.TextColor = speakcolor;
                        text.Add(ln, rubyformat);
                    }
                    if ((mode == "a-ruby"))
                    {
                        afterrubyformat.TextColor = speakcolor;
                        text.Add(ln, afterrubyformat);
                    }
                }
                this.lines = 0;
            }
            // Invalidates the sheet so the next update() builds glyphs for every slot added above.
            text.ShouldBeUpdated();
        }

        public void AppendHistory()
        {
            global::caltevia.frame.MessageManager self_ = this;
            // Hands the current messages list, format, speaker and voice source to the history
            // frame.
            this.system.HistoryFrame.AppendHistory(this.messages, self_.Format, self_.Speaker, this.voicesrc);
        }

        /// <summary>
        /// Returns the stored speaker, including any '&gt;' key part, in lenticular brackets plus a
        /// newline, e.g. "【Name】" followed by a line break. Returns an empty string when there is
        /// no speaker.
        /// </summary>
        public string getsummary()
        {
            global::caltevia.frame.MessageManager self_ = this;
            string ret = string.Empty;
            if ((!(string.IsNullOrEmpty(self_.Speaker))))
                ret = ("【" + self_.Speaker + "】\n");
            return ret;
        }
    }
}
