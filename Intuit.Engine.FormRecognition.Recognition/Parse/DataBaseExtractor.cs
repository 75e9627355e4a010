/*
 * Abstract base for extractors that pull one field's value out of OCR-recognised zones on a page.
 * Extract either scans every unparsed zone by pattern alone, or finds the zone that best matches
 * the field's identify pattern. DoZoneExtract then routes that zone through simple, check-box,
 * multi-line or multi-zone handling, and each route sends text through DoPreExtractData and the
 * subclass's DoExtractData. State on the instance is shared across these steps: the
 * extraction-state flags, the status list reset at each Extract, and the Parsed flags on the
 * page's zones, which later steps and later calls skip. Initialize must run before Extract so
 * DocField and ExtractRule are set; when the optional delegate properties are unset, compound
 * checks, delimiter and check-box reference lookups, zone filtering and cross-field trimming are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.OCR;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;
using Intuit.Engine.FormRecognition.Recognition.Parse.Results;


namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
    /// <summary>
    /// Subclasses supply DoExtractData and may accept multi-line zones or descriptors by overriding
    /// SupportsMultiLine and SupportsDescriptor; Extract throws when a field's rule asks for either
    /// without that support.
    /// </summary>
    public abstract class DataBaseExtractor
    {
        /// <summary>
        /// Turns prepared text into resValue and reports success. It is called once for a simple
        /// value, once per line in multi-line mode, once per linked zone in multi-zone mode, and
        /// with the chosen box's value text for check-box fields. Callers Trim resValue.Value after
        /// a success, so an override must leave it non-null when it returns true.
        /// </summary>
        protected abstract bool DoExtractData(ResultValue resValue, string dataText);

        #region Public Properties

        /// <summary>
        /// Diagnostics for the most recent Extract; deduplicated by AddStatus and cleared at the
        /// start of Extract and, in pattern-only mode, before each zone attempt.
        /// </summary>
        public DataExtractStatusCollection Statuses
        {
            get
            {
                return mStatuses;
            }
        }
        /// <summary>
        /// Set by Initialize; Extract and nearly every helper dereference it, so it must be set
        /// first.
        /// </summary>
        public DocumentField DocField
        {
            get
            {
                return mDocField;
            }
        }
        /// <summary>
        /// Set by DoZoneExtract to the zone type being tried at the moment, so for a
        /// MultiZonedOrMultiLine field it reads MultiZoned first and MultiLine during the fallback;
        /// subclasses can read it from inside DoExtractData.
        /// </summary>
        public RuleZoneType CurrentZoneType
        {
            get
            {
                return mCurrentZoneType;
            }
            set
            {
                mCurrentZoneType = value;
            }
        }
        /// <summary>
        /// Optional delegate returning all fields of the document; when null, compound completion,
        /// multi-zone filtering and cross-field trimming are all skipped.
        /// </summary>
        public GetDocumentFields GetDocumentFields
        {
            get
            {
                return mGetDocumentFields;
            }
            set
            {
                mGetDocumentFields = value;
            }
        }
        /// <summary>
        /// Optional delegate returning the fields already processed; IsParseComplete needs it
        /// together with GetDocumentFields before it can complete a stored compound field.
        /// </summary>
        public GetDocumentFields GetProcessedFields
        {
            get
            {
                return mGetProcessedFields;
            }
            set
            {
                mGetProcessedFields = value;
            }
        }
        /// <summary>
        /// Optional delegate that resolves a reference rule's type and name to its element;
        /// delimiter rules and check-box parameters are looked up through it.
        /// </summary>
        public GetReferenceElement GetReferenceElement
        {
            get
            {
                return mGetReferenceElement;
            }
            set
            {
                mGetReferenceElement = value;
            }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Set in Initialize with an as-cast, so it is null when the rule passed is not a
        /// FieldDataExtractRule; DoExtractDataText and DoExtendedExtractDataText read its Location.
        /// </summary>
        protected FieldDataExtractRule ExtractRule
        {
            get
            {
                return mExtractRule;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Checks the extractor's capabilities, clears statuses, then either tries each unparsed
        /// zone by pattern alone or locates the best identified zone and extracts from it. The
        /// state is stored first because every helper consults it through IsExtractState, and
        /// DoExtendedExtractDataText may add ZonesCombine to it during this call. A located zone
        /// whose extraction fails still leaves FieldFound and FieldConfidence set on resField.
        /// </summary>
        public bool Extract(ResultField resField, RecPage recPage, ExtractionState state)
        {
            // store the extraction state
            m_ExtractState = state;

            // These checks run before any zone is touched, so a misconfigured field fails with
            // ArgumentException instead of producing partial values.
            if (this.SupportsMultiLine() == false && this.DocField.ZoneType == RuleZoneType.MultiLine)
            {
                throw new ArgumentException(string.Format("The data extractor {0} for field {1} does not support the multiline attribute.", this.GetType().FullName, this.DocField.ID));
            }
            if (this.SupportsDescriptor() == false && this.DocField.HasDescriptor == true)
            {
                throw new ArgumentException(string.Format("The data extractor {0} for field {1} does not support the descriptor attribute.", this.GetType().FullName, this.DocField.ID));
            }

            bool success = false;
            MatchResults matches = new MatchResults();

            this.Statuses.Clear();

            // Flags are tested bitwise, so PatternOnlySearch takes this path even when other flags
            // are set too.
            if (IsExtractState(ExtractionState.PatternOnlySearch))
            {
                success = PatternOnlyExtract(resField, recPage, matches);
            }
            else
            {
                RecZone curZone = null;
                // LocateFieldZone fills matches with the identify hits that DoExtractDataText
                // later uses to cut the value out of the zone text.
                curZone = this.LocateFieldZone(recPage, resField, matches);

                if (curZone != null)
                {
                    success = this.DoZoneExtract(resField, curZone, recPage, matches);
                    // A zone stays unparsed when extraction fails or a compound group is still
                    // incomplete, which leaves it available to later Extract calls.
                    curZone.Parsed = this.IsParseComplete(success);
                    if (curZone.Parsed == true)
                    {
                        // Other unparsed zones with equal text are marked too, so the same text
                        // appearing again on the page is not picked up by another field.
                        this.MarkEqualZonesParsed(recPage.RecZones, curZone, 0);
                    }
                }
            }
            return success;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Must be called before Extract. The rule is cast with as, so passing any other rule kind
        /// leaves ExtractRule null.
        /// </summary>
        protected virtual void Initialize(DocumentField docField, DataExtractRule extractRule)
        {
            this.mDocField = docField;
            this.mExtractRule = extractRule as FieldDataExtractRule;
        }
        /// <summary>
        /// Both capability defaults are false, so Extract rejects MultiLine and descriptor fields
        /// unless a subclass overrides these.
        /// </summary>
        protected virtual bool SupportsMultiLine()
        {
            return false;
        }
        protected virtual bool SupportsDescriptor()
        {
            return false;
        }
        /// <summary>
        /// True only when every bit of state is set. Example: with the current state
        /// PatternOnlySearch|ExtendedSearch, asking for ExtendedSearch returns true and asking for
        /// ZonesCombine returns false.
        /// </summary>
        protected bool IsExtractState(ExtractionState state)
        {
            return (this.m_ExtractState & state) == state;
        }
        /// <summary>
        /// Flags only accumulate here; the whole value is replaced only when Extract stores a new
        /// state.
        /// </summary>
        protected void AddState(ExtractionState state)
        {
            this.m_ExtractState |= state;
        }
        /// <summary>
        /// A null match counts as a failure instead of throwing.
        /// </summary>
        protected bool MatchSuccess(MatchResult match)
        {
            return (object.ReferenceEquals(match, null) == false && match.Success == true);
        }
        /// <summary>
        /// A linear scan over type, line and target keeps each diagnostic once per line; field-wide
        /// statuses use line -1.
        /// </summary>
        protected void AddStatus(DataExtractStatusType statusType, int line, DiagnosticApplicableTo applyTo)
        {
            bool found = false;

            //
            // Make sure the status hasn't been added already
            //
            foreach (DataExtractStatus status in this.Statuses)
            {
                if (status.StatusType == statusType && status.Line == line && status.ApplyTo == applyTo)
                {
                    found = true;
                    break;
                }
            }

            //
            // Add statuses 
            // 
            if (found == false)
            {
                DataExtractStatus status = new DataExtractStatus();
                status.StatusType = statusType;
                status.Line = line;
                status.ApplyTo = applyTo;
                this.Statuses.Add(status);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Decides whether a zone can be marked parsed. It qualifies on success, or on a final
        /// attempt (LastExtraction) that recorded a Blank status; a non-compound field is then
        /// done. A compound field that is not Stored never completes here. A stored compound field
        /// completes only when both delegates are set and every other compound field sharing its
        /// CompoundLink is already processed. Example: A, B and C share a link; extracting A while
        /// only B is processed leaves the zone unparsed because C is missing.
        /// </summary>
        private bool IsParseComplete(bool success)
        {
            bool parsed = false;

            //
            // Detect failure
            // 
            if (success == true || (IsExtractState(ExtractionState.LastExtraction) == true && this.Statuses.ContainsStatusType(DataExtractStatusType.Blank) == true))
            {
                //
                // Without accessorary defined, singular fields are done
                //
                if (this.DocField.Compound == false)
                {
                    parsed = true;
                }
                else //compound == true
                {
                    if (this.DocField.Stored == false)
                    {
                        parsed = false;
                    }
                    else
                    {
                        DocumentFieldCollection docFields = null;
                        DocumentFieldCollection processedFields = null;

                        if (this.GetDocumentFields != null)
                        {
                            docFields = this.GetDocumentFields();
                        }
                        if (this.GetProcessedFields != null)
                        {
                            processedFields = this.GetProcessedFields();
                        }

                        // If either delegate is missing, a stored compound field stays unparsed.
                        if (docFields != null && processedFields != null)
                        {
                            // Starts true and is ANDed once per sibling, so a compound field with
                            // no siblings counts as complete.
                            parsed = true;

                            //
                            // Compenate for accessory fields that may have already been processed
                            // 
                            foreach (DocumentField item in docFields)
                            {
                                if (object.ReferenceEquals(item, this.DocField) == false && item.Compound == true && item.CompoundLink == this.DocField.CompoundLink)
                                {
                                    parsed = parsed && processedFields.Contains(item);
                                }
                            }
                        }
                    }
                }
            }

            return parsed;
        }
        /// <summary>
        /// Marks zones from startIndex onward whose text, after DataExtractHelper.RemoveWhiteSpace,
        /// equals compareZone's text; the compare ignores case, so "TOTAL" and "total" count as
        /// equal. compareZone itself and zones already parsed are left alone.
        /// </summary>
        private void MarkEqualZonesParsed(RecZoneCollection recZones, RecZone compareZone, int startIndex)
        {
            string compareText = DataExtractHelper.RemoveWhiteSpace(compareZone.Text);
            string zoneText = string.Empty;

            for (int index = startIndex; index < recZones.Count; index ++)
            {
                RecZone curZone = recZones[index];

                if (curZone.Parsed == false)
                {
                    zoneText = DataExtractHelper.RemoveWhiteSpace(curZone.Text);

                    //
                    // Mark zones parsed if the zone is different than the compare zone yet has 
                    // the same text.
                    // 
                    if (object.ReferenceEquals(curZone, compareZone) == false && string.Compare(zoneText, compareText, true) == 0)
                    {
                        curZone.Parsed = true;
                    }
                }
            }
        }
        /// <summary>
        /// Walks the unparsed zones testing the field's identify pattern. A normal search stops at
        /// the first hit; with ExtendedSearch every hit is collected with its confidence, and
        /// MaximumMatch picks one. The chosen match sets the field's confidence and FieldFound and
        /// is copied into matches; with no hit, matches is cleared, null is returned and resField
        /// is left as it was.
        /// </summary>
        private RecZone LocateFieldZone(RecPage recPage, ResultField resField, MatchResults matches)
        {
            ZoneMatches zoneMatches = new ZoneMatches();
            MatchResults newMatches = null;
            ZoneMatch match = null;
            RecZone zone = null;

            foreach (RecZone curZone in recPage.RecZones)
            {
                if (curZone.Parsed == false)
                {
                    // A fresh collection per zone keeps one zone's hits from being mixed into
                    // another candidate.
                    newMatches = new MatchResults();

                    //
                    // Do we have an identification match?
                    // 
                    if (IdentifyEvaluator.Evaluate(curZone.Text, this.DocField.IdentifyField, newMatches, IsExtractState(ExtractionState.ExtendedSearch)) == true)
                    {
                        // 
                        // Save off the match and recomended value
                        // 
                        match = new ZoneMatch(curZone, newMatches, IdentifyEvaluator.MatchConfidence(newMatches));
                        zoneMatches.Add(match);

                        if (IsExtractState(ExtractionState.ExtendedSearch) == false)
                        {
                            break;
                        }
                    }
                }
            }

            // In a normal search the collection holds at most one entry, because the loop breaks
            // on the first hit.
            ZoneMatch curMatch = zoneMatches.MaximumMatch();

            if (object.ReferenceEquals(curMatch, null) == false)
            {
                // Confidence is recomputed from the chosen match's results, not read from the
                // ZoneMatch.
                resField.FieldConfidence = IdentifyEvaluator.MatchConfidence(curMatch.Matches);
                resField.FieldFound = true;
                matches.CopyFrom(curMatch.Matches, true);
                zone = curMatch.RecZone;
            }
            else //curMatch == null
            {
                matches.Clear();
                zone = null;
            }

            return zone;
        }
        /// <summary>
        /// Tries DoZoneExtract on each unparsed zone in page order and stops at the first success.
        /// Statuses are cleared before each try, so only the last attempted zone's diagnostics
        /// remain. A success also lowers every value's confidence by LowDecreaseFactor, since in
        /// this mode no identify match chose the zone.
        /// </summary>
        private bool PatternOnlyExtract(ResultField resField, RecPage recPage, MatchResults matches)
        {
            bool success = false;

            foreach (RecZone curZone in recPage.RecZones)
            {
                if (curZone.Parsed == false)
                {
                    this.Statuses.Clear();
                    // matches stays empty here; DoExtractDataText does no location cutting in
                    // pattern-only mode, so it never reads it.
                    success = DoZoneExtract(resField, curZone, recPage, matches);

                    if (success == true)
                    {
                        curZone.Parsed = this.IsParseComplete(success);
                        if (curZone.Parsed == true)
                        {
                            this.MarkEqualZonesParsed(recPage.RecZones, curZone, 0);
                        }
                        ConfidenceHelper.AdjustConfidence(resField.Values, ConfidenceHelper.LowDecreaseFactor);
                        break;
                    }
                }
            }

            return success;
        }
        /// <summary>
        /// Runs check-box preprocessing for Boolean fields, cuts the data text out of the zone,
        /// then dispatches on the field's zone type. Every branch appends ResultValues to resField.
        /// On success, all values are validated and, if ZonesCombine was raised while the text was
        /// cut, their confidence is lowered.
        /// </summary>
        private bool DoZoneExtract(ResultField resField, RecZone curZone, RecPage recPage, MatchResults matches)
        {
            bool success = true;

            //
            // Pre-process to determine the display value of check boxes
            // 
            if (this.DocField.DataType == RuleDataType.Boolean)
            {
                // Must run before DoExtractCheckBox, which reads the zone's CheckboxRecognized
                // flag and CheckBoxes.
                this.PreProcessCheckBoxZone(recPage.OriginalZones, recPage.CheckboxImageFilename, curZone);
            }

            //
            // Perform the text extraction
            // 
            string dataText = DoExtractDataText(curZone, matches);
            bool foundMultiZones = false;

            this.CurrentZoneType = this.DocField.ZoneType;

            //
            // Check for multi-zoned or multi-line pre-condition
            // 
            if (this.DocField.ZoneType == RuleZoneType.MultiZonedOrMultiLine)
            {
                this.CurrentZoneType = RuleZoneType.MultiZoned;
                success = DoExtractMultiZonedData(recPage, curZone, resField, out foundMultiZones);

                if (foundMultiZones == false)
                {
                    //
                    // Try the multiple line method
                    //
                    resField.Values.Clear();
                    this.CurrentZoneType = RuleZoneType.MultiLine;
                    success = DoExtractMultiLineData(resField, dataText);
                }
                // Only this combined path refreshes statuses over all values; repeats for lines
                // already checked in DoExtractMultiLineData are dropped by AddStatus.
                UpdateStatus(resField);
            }
            //
            // Multi-zone extraction
            //
            else if (this.DocField.ZoneType == RuleZoneType.MultiZoned)
            {
                success = DoExtractMultiZonedData(recPage, curZone, resField, out foundMultiZones);
            }
            //
            // Multi-line extraction
            //
            else if (this.DocField.ZoneType == RuleZoneType.MultiLine)
            {
                success = DoExtractMultiLineData(resField, dataText);
            }
            //
            // Single value extraction
            //
            else
            {
                ResultValue resValue = new ResultValue();

                // Boolean is tested before Simple, so a Boolean field with any non-multi zone type
                // takes the check-box path.
                if (this.DocField.DataType == RuleDataType.Boolean)
                {
                    success = DoExtractCheckBox(curZone, resValue, dataText);
                }
                else if (this.DocField.ZoneType == RuleZoneType.Simple)
                {
                    success = DoExtractSimpleData(resValue, dataText);
                }
                else
                {
                    // For non-Boolean fields, any zone type other than Simple and the multi types
                    // is rejected here.
                    throw new ArgumentException(string.Format("The data extractor {0} for field {1} does not support the requested zone type {2}.", this.GetType().FullName, this.DocField.ID, this.DocField.ZoneType.ToString()));
                }

                if (success == true)
                {
                    // The trim comes after DoExtractSimpleData has already recorded statuses on
                    // the untrimmed value.
                    resValue.Value = resValue.Value.Trim();
                    resField.Values.Add(resValue);
                }
            }

            //
            // Do field validation
            // 
            if (success == true)
            {
                // Validation covers every value in resField, not only the ones this call added.
                this.DoValidate ( resField );

                //
                // Reduce the confidence since the user requested to combine the zones.
                // 
                if ( IsExtractState ( ExtractionState.ZonesCombine ) == true )
                {
                    ConfidenceHelper.AdjustConfidence( resField.Values, ConfidenceHelper.LowDecreaseFactor );
                }
            }

            return success;
        }
        /// <summary>
        /// In normal modes, cuts out the text at the rule's Location relative to the identify
        /// matches, then trims off parts that identify other fields. Pattern-only mode returns the
        /// whole zone text, because it has no matches to cut against.
        /// </summary>
        private string DoExtractDataText(RecZone zone, MatchResults matches)
        {
            string dataText = zone.Text;

            if (IsExtractState(ExtractionState.PatternOnlySearch) == false)
            {
                dataText = DataExtractHelper.ExtractText(this.ExtractRule.Location, dataText, matches, true);
                dataText = this.DoExtendedExtractDataText(dataText);
            }
            return dataText;
        }
        /// <summary>
        /// Keeps the field's references of the given type in their order; returns an empty
        /// collection when none match.
        /// </summary>
        private ReferenceRuleCollection GetReferenceRules ( RuleReferenceType type )
        {
            ReferenceRuleCollection toRet = new ReferenceRuleCollection();

            foreach ( ReferenceRule rule in DocField.References )
            {
                if ( rule.Type == type )
                {
                    toRet.Add( rule );
                }
            }

            return toRet;
        }
        /// <summary>
        /// Applies the rule's substitution patterns, which may lower the value's DataConfidence
        /// through the ref argument, then narrows the text with each DataDelimiter reference in
        /// order. Delimiter references are skipped when GetReferenceElement is unset.
        /// </summary>
        private string DoPreExtractData(ResultValue resValue, string dataText)
        {
            int confidence = resValue.DataConfidence;

            //
            // Fixup pre-processing whitespaces.
            // 
            dataText = DataExtractHelper.SubstitutionPatterns(dataText, this.ExtractRule, this.DocField.DataType, ref confidence);
            resValue.DataConfidence = confidence;

            if (this.GetReferenceElement != null)
            {
                ReferenceRuleCollection delimiterReferences = GetReferenceRules ( RuleReferenceType.DataDelimiter );

                foreach ( ReferenceRule rule in delimiterReferences )
                {
                    object element = this.GetReferenceElement( rule.Type, rule.Name );
                    // The type must match exactly, so an element of a type derived from
                    // DataDelimiterRule is not applied.
                    if ( element.GetType() == typeof( DataDelimiterRule ) )
                    {
                        DataDelimiterRule delimiters = element as DataDelimiterRule;
                        dataText = DataExtractHelper.ExtractByDelimiters( dataText, delimiters );
                    }
                }
            }

            return dataText;
        }
        /// <summary>
        /// Single-value path: prepare the text, let the subclass extract it, then record Blank or
        /// DataModified for the result.
        /// </summary>
        private bool DoExtractSimpleData(ResultValue resValue, string dataText)
        {
            dataText = DoPreExtractData(resValue, dataText);
            bool success = this.DoExtractData(resValue, dataText);

            UpdateStatus(resValue);
            return success;
        }
        private bool DoExtractMultiLineData(ResultField resField, string dataText)
        {
            bool success = false;
            int line = 0;
            bool tempSuccess = false;

            // find all instances of the newline char
            MatchResult newLineMatches = ExpressionHelper.RunMatch(dataText, "\\n");


            // if we find newline chars
            if (MatchSuccess(newLineMatches))
            {
                Match curMatch = newLineMatches.Match;
                string unparsedText = string.Empty;
                string curLine = DataExtractHelper.ExtractLeftOf(dataText, curMatch);

                // clean up the current line text
                curLine = curLine.Trim();

                //
                // Process data until we reach the end of the data (no more newlines)
                // 
                do
                {
                    // Reset on each pass, so only the line that just failed is carried forward.
                    unparsedText = string.Empty;

                    if (curLine != string.Empty)
                    {
                        ResultValue resValue = new ResultValue();
                        curLine = DoPreExtractData(resValue, curLine);
                        tempSuccess = DoExtractData(resValue, curLine);

                        if (tempSuccess == true)
                        {
                            resValue.Value = resValue.Value.Trim();
                            line++;
                            resValue.Line = line;
                            resField.Values.Add(resValue);
                            UpdateStatus(resValue);
                        }
                        else if (curLine != string.Empty)
                        {
                            unparsedText = curLine;
                        }
                        else if (curLine == string.Empty)
                        {
                            // blank lines could be acceptable (if they previously were able to match something)
                            // if they are not, then the calling code should detect this and discard the results.
                            line++;
                        }

                        // The field succeeds if any single line produced a value.
                        success = success || tempSuccess;
                    }

                    //
                    // Get the next match and remaining text.
                    // 
                    Match nextMatch = curMatch.NextMatch();
                    if (nextMatch != null && nextMatch.Success == true)
                    {
                        curLine = DataExtractHelper.ExtractBetween(dataText, curMatch, nextMatch);
                    }
                    else if (curMatch != null && curMatch.Success == true)
                    {
                        curLine = DataExtractHelper.ExtractRightOf(dataText, curMatch);
                    }
                    else
                    {
                        curLine = string.Empty;
                    }

                    //
                    // Add unparsed text to the next line
                    // 
                    if (curLine != string.Empty)
                    {
                        // A failed line is joined to the next with a space; after a success
                        // unparsedText is empty, and Trim removes the leading space.
                        curLine = unparsedText + " " + curLine;
                        curLine = curLine.Trim();
                    }
                    // curMatch advances only after the next line has been cut, so the cut always
                    // starts at the newline just consumed.
                    curMatch = nextMatch;

                } while (curLine != string.Empty);
            }
            //
            // Nothing to extract for multi-line
            // 
            else if (dataText != string.Empty)
            {
                ResultValue resValue = new ResultValue();
                dataText = DoPreExtractData(resValue, dataText);
                success = DoExtractData(resValue, dataText);

                if (success == true)
                {
                    resValue.Value = resValue.Value.Trim();
                    resValue.Line = 1;
                    resField.Values.Add(resValue);
                    UpdateStatus(resValue);
                }
                else
                    AddStatus(DataExtractStatusType.Blank, -1, DiagnosticApplicableTo.Field);
            }
            else
                AddStatus(DataExtractStatusType.Blank, -1, DiagnosticApplicableTo.Field);

            return success;
        }
        private bool DoExtractMultiZonedData(RecPage recPage, RecZone curZone, ResultField resField, out bool foundMultiZones)
        {
            bool success = false;
            bool tempSuccess = false;
            int line = 0;

            // With UniqueValues set, IdentifyMultiZones may already have marked duplicate-text
            // zones parsed, and the loop below skips them.
            RecZoneCollection linkedZones = this.IdentifyMultiZones(recPage, curZone);

            //
            // Only run multi-zone extractions if there's more than one zone.
            // 
            if (linkedZones.Count > 1)
            {
                MatchResults curMatches = new MatchResults();
                MatchResults multiMatches = new MatchResults();
                string dataText;
                ResultValue resValue;

                //  
                // Process all zone found
                // 
                foreach (RecZone zone in linkedZones)
                {
                    if (zone.Parsed == false)
                    {
                        curMatches.Clear();
                        multiMatches.Clear();
                        dataText = string.Empty;

                        //
                        // Check for primary field value pattern match
                        // 
                        if (IdentifyEvaluator.Evaluate(zone.Text, this.DocField.IdentifyField, curMatches, IsExtractState(ExtractionState.ExtendedSearch)) == true)
                        {
                            dataText = DoExtractDataText(zone, curMatches);
                        }
                        //
                        // Fast track multi-zone if we don't need to check for keywords
                        //
                        else if (this.DocField.MultiZone.NeedsEvaluate == false)
                        {
                            dataText = zone.Text;
                        }
                        //
                        // Check for multi-zone pattern match
                        // 
                        else if (IdentifyEvaluator.Evaluate(zone.Text, this.DocField.MultiZone, multiMatches, IsExtractState(ExtractionState.ExtendedSearch)) == true)
                        {
                            dataText = DoExtractDataText(zone, multiMatches);
                        }
                        else
                        {
                            continue;
                        }

                        //
                        // Extract multi-zone data extractions
                        // 
                        resValue = new ResultValue();
                        dataText = DoPreExtractData(resValue, dataText);
                        tempSuccess = DoExtractData(resValue, dataText);

                        success = tempSuccess || success;
                        line++;

                        // A successful zone is marked through IsParseComplete, so a compound group
                        // still waiting on siblings stays open.
                        if (tempSuccess == true)
                        {
                            //
                            // Mark the zone as parsed.
                            //
                            zone.Parsed = this.IsParseComplete(tempSuccess);
                            resValue.Value = resValue.Value.Trim();
                            resValue.Line = line;
                            resField.Values.Add(resValue);
                        }
                        else if (dataText != string.Empty)
                        {
                            // A failed zone that still had text completes only on a
                            // last-extraction attempt that recorded Blank.
                            zone.Parsed = this.IsParseComplete(false);
                        }
                    }
                }
            }
            foundMultiZones = linkedZones.Count > 1;
            return success;
        }
        /// <summary>
        /// CBOrder is the 1-based position of this field's box among the zone's boxes, and
        /// CBExpected the number of boxes the zone should hold. Both must be positive, and the
        /// order must not exceed the expected count. A position past the recognised boxes yields
        /// False, with confidence cut by MultiDecreaseFactor per missing position; a difference
        /// between expected and found counts cuts it again. Example: order 3, expected 4, found 2
        /// gives False, lowered by 1×factor and then by 2×factor.
        /// </summary>
        private bool DoExtractCheckBox(RecZone curZone, ResultValue resValue, string dataText)
        {
            int cbOrder = this.DocField.CBOrder;
            int cbExpected = this.DocField.CBExpected;
            int cbCount = curZone.CheckBoxes.Count;

            if (cbOrder <= 0)
            {
                throw new ArgumentException(string.Format("The check box order is undefined for field {0}", this.DocField.ID), "CBOrder");
            }
            if (cbExpected <= 0)
            {
                throw new ArgumentException(string.Format("The expected check box is undefined for field {0}", this.DocField.ID), "CBExpected");
            }
            if (cbOrder > cbExpected)
            {
                throw new ArgumentException(string.Format("The check box order is invalid for field {0}", this.DocField.ID), "CBOrder");
            }
            
            bool success = false;

            // Runs even when a recognised box later replaces the text, so confidence changes from
            // substitutions still apply to resValue.
            dataText = DoPreExtractData(resValue, dataText);

            if (curZone.CheckboxRecognized && cbCount > 0)
            {
                //
                // Set the values
                //
                if (cbOrder <= cbCount)
                {
                    // The chosen box's value is turned into text so that check boxes go through
                    // the same DoExtractData path as other data.
                    dataText = curZone.CheckBoxes[cbOrder - 1].Value.ToString();
                    success = this.DoExtractData(resValue, dataText);
                }
                else
                {
                    dataText = bool.FalseString;
                    success = this.DoExtractData(resValue, dataText);
                    ConfidenceHelper.AdjustConfidence(resValue, ConfidenceHelper.MultiDecreaseFactor * (cbOrder - cbCount));
                }
                //
                // Adjust for the expected value
                //
                if (cbExpected != cbCount)
                {
                    // The difference counts in either direction: finding 5 boxes where 3 were
                    // expected costs 2 steps, as does finding 1 where 3 were expected.
                    ConfidenceHelper.AdjustConfidence(resValue, (Math.Max(cbExpected, cbCount) - Math.Min(cbExpected, cbCount)) * ConfidenceHelper.MultiDecreaseFactor);
                }
            }
            else
            {
                success = this.DoExtractData(resValue, dataText);
                // Without recognised boxes the zone text is used, and confidence falls by one step
                // per expected box.
                ConfidenceHelper.AdjustConfidence(resValue, cbExpected * ConfidenceHelper.MultiDecreaseFactor);
            }

            return success;
        }
        
        /// <summary>
        /// Reads the descriptor that goes with a matched value. It runs only when the field has a
        /// descriptor, the subclass supports descriptors, a rule is given and match succeeded;
        /// otherwise it returns an empty string and leaves confidence unchanged. The first
        /// DataExtract rule that yields non-empty text wins. A failed validation lowers confidence
        /// by ValidationFactor, no descriptor at all lowers it by HighDecreaseFactor, and each adds
        /// a Descriptor status.
        /// </summary>
        public string ExtractDescriptor(DescriptorRule rule, string text, Match match, ref int confidence)
        {
            string descriptor = string.Empty;
            bool found = false;

            if (this.DocField.HasDescriptor == true && this.SupportsDescriptor() == true && rule != null && match.Success == true)
            {
                // When match has a successor, the text is cut at it, so only the span belonging to
                // this match is searched.
                Match nextMatch = match.NextMatch();
                if (nextMatch != null && nextMatch.Success == true)
                {
                    text = DataExtractHelper.ExtractLeftOf(text, nextMatch);
                }

                // The match is wrapped at maximum confidence so that ExtractText can locate text
                // relative to it.
                MatchResult curMatch = new MatchResult(match, ConfidenceHelper.MaxDataConfidence);
                MatchResults matches = new MatchResults();
                matches.Add(curMatch);

                //
                // Check for descriptor values
                // 
                foreach (DataExtractRule extractRule in rule.DataExtracts)
                {
                    descriptor = DataExtractHelper.ExtractText(extractRule.Location, text, matches, false);

                    if (descriptor != string.Empty)
                    {
                        MatchResult descriptorMatch = DataExtractHelper.ExtractPatterns(descriptor, this.DocField.DataType, extractRule, extractRule.MatchResolve, true);
                        if (descriptorMatch != null && descriptorMatch.Success == true)
                        {
                            descriptor = descriptorMatch.Value;
                            // The pattern's confidence is averaged into the caller's value, not
                            // substituted for it.
                            confidence = ConfidenceHelper.AverageConfidence(descriptorMatch.Confidence, confidence);
                        }

                        // The transform runs even when no pattern matched, and is then applied to
                        // the raw located text.
                        descriptor = DataExtractHelper.TransformPatterns(descriptor, this.DocField.DataType, extractRule);

                        found = true;
                        break;
                    }
                }

                if (found == true)
                {
                    //
                    // Do descriptor validations
                    // 
                    if (DataValidateHelper.Validate(rule.DataValidations, rule.DataType, descriptor) == false)
                    {
                        AddStatus(DataExtractStatusType.DescriptorNotValid, -1, DiagnosticApplicableTo.Descriptor);

                        //
                        // Drop the confidence since the regex didn't pass validation
                        // 
                        confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.ValidationFactor);
                    }

                    //
                    // Reduce the confidence since the user requested to combine the zones.
                    // 
                    if ( IsExtractState ( ExtractionState.ZonesCombine ) == true )
                    {
                        // Applied on top of any validation penalty, so an invalid descriptor in
                        // combined zones is lowered twice.
                        confidence = ConfidenceHelper.AdjustConfidence ( confidence, ConfidenceHelper.LowDecreaseFactor );
                    }
                }
                else
                {
                    AddStatus(DataExtractStatusType.DescriptorExpected, -1, DiagnosticApplicableTo.Descriptor);

                    //
                    // Drop the confidence significantly since descriptors are required
                    // 
                    confidence = ConfidenceHelper.AdjustConfidence(confidence, ConfidenceHelper.HighDecreaseFactor);
                }
            }

            return descriptor;
        }

        /// <summary>
        /// Adds, in page order, every unparsed page zone other than recZone that matches the
        /// multi-zone pattern; does nothing when NeedsEvaluate is false. recZone is excluded
        /// because IdentifyMultiZones has already added it.
        /// </summary>
        private void IdentifyMultiZonesByKeywords(RecZone recZone, RecZoneCollection sourceZones, RecZoneCollection linkedZones)
        {
            //
            // Only evaluate if we need to (don't add if already added)
            // 
            if (this.DocField.MultiZone.NeedsEvaluate == true)
            {
                MatchResults matches = new MatchResults();
                bool success;

                //
                // Check for keywords to identify zones
                //
                foreach (RecZone zone in sourceZones)
                {
                    if (zone.Parsed == false && object.ReferenceEquals(recZone, zone) == false)
                    {
                        matches.Clear();
                        success = IdentifyEvaluator.Evaluate(zone.Text, this.DocField.MultiZone, matches, IsExtractState(ExtractionState.ExtendedSearch));

                        if (success == true)
                        {
                            linkedZones.Add(zone);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs only when fewer zones are linked than ExpectedZones. It adds the same-size
        /// contiguous zones found from recZone in the direction mapped from the rule's Location,
        /// skipping any already linked. Diagonal locations map to their vertical part, and unlisted
        /// locations default to Down. Example: with ExpectedZones 3 and only recZone linked, a
        /// Below rule searches downward; with ExpectedZones 1 no search ever happens.
        /// </summary>
        private void IdentifyMultZonesBySize(RecPage recPage, RecZone recZone, RecZoneCollection linkedZones)
        {
            //
            // Ensure that we have the expected number of zones
            // 
            if (this.DocField.MultiZone.ExpectedZones > linkedZones.Count)
            {
                RecZoneCollection sizeZones = new RecZoneCollection();
                ZoneSearchDirection dir;
                
                //
                // Map the search direction
                // 
                switch(this.DocField.MultiZone.Location)
                {
                    case RuleDataLocation.Above:
                    case RuleDataLocation.AboveAndLeftOf:
                        dir = ZoneSearchDirection.Up;
                        break;
                    case RuleDataLocation.Below:
                    case RuleDataLocation.BelowAndRightOf:
                        dir = ZoneSearchDirection.Down;
                        break;
                    case RuleDataLocation.LeftOf:
                        dir = ZoneSearchDirection.Left;
                        break;
                    case RuleDataLocation.RightOf:
                        dir = ZoneSearchDirection.Right;
                        break;
                    default:
                        dir = ZoneSearchDirection.Down;
                        break;
                }

                //
                // Check for sizes to identify
                // 
                sizeZones = recPage.FindSameSizeContiguousZones(recZone, dir);

                //
                // Add the zones found by size
                // 
                foreach (RecZone zone in sizeZones)
                {
                    if (linkedZones.Contains(zone) == false)
                    {
                        linkedZones.Add(zone);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the linked-zone list starting with recZone, adds keyword matches, then size
        /// matches, then removes any linked zone that identifies as a different field. It throws
        /// when the field has no multi-zone element. The order matters: filtering last also removes
        /// size-found zones that belong to other fields.
        /// </summary>
        private RecZoneCollection IdentifyMultiZones(RecPage recPage, RecZone recZone)
        {
            if (object.ReferenceEquals(this.DocField.MultiZone, null) == true)
            {
                throw new ArgumentNullException(string.Format("The data extractor {0} for field {1} does not contain a multi zone element.", this.GetType().FullName, this.DocField.ID));
            }

            //
            // Create a list of linked zones
            // 
            RecZoneCollection linkedZones = new RecZoneCollection();
            linkedZones.Add(recZone);

            RecZoneCollection zones = recPage.RecZones;

            //
            // Identify the zones by keywords
            // 
            IdentifyMultiZonesByKeywords(recZone, zones, linkedZones);

            //
            // Identity the zones by size
            // 
            IdentifyMultZonesBySize(recPage, recZone, linkedZones);

            //
            // Filter out zones that match other fields
            //
            FilterMultiZones(linkedZones, recZone);
            
            //
            // Mark parsed zones if the user wanted unique values and the identified zones do not contain the expected field values
            // 
            if (this.DocField.MultiZone.UniqueValues == true)
            {
                for (int index = 0; index < linkedZones.Count; index ++)
                {
                    // Starting at index + 1 compares each zone only with those after it, so the
                    // first zone of each equal-text group keeps its state. The marked zones stay
                    // in the list, and DoExtractMultiZonedData skips them; Parsed is set on the
                    // zone objects themselves, so the mark lasts beyond this call.
                    MarkEqualZonesParsed(linkedZones, linkedZones[index], index + 1);
                }
            }

            return linkedZones;
        }
        /// <summary>
        /// Removes linked zones other than curZone whose text matches another field's identify
        /// pattern, so values that belong to neighbouring fields are not taken in. Nothing is
        /// removed when GetDocumentFields is unset. Fields are told apart by ID, so a field sharing
        /// this field's ID never acts as a filter.
        /// </summary>
        private void FilterMultiZones(RecZoneCollection linkedZones, RecZone curZone)
        {
            if (this.GetDocumentFields != null)
            {
                MatchResults matches = new MatchResults();
                DocumentFieldCollection fields = this.GetDocumentFields();

                //
                // Go in reverse so remove doesn't reindex and fail since matches are contiguous
                // 
                for (int zoneIndex = linkedZones.Count - 1; zoneIndex >= 0; zoneIndex--)
                {
                    RecZone zone = linkedZones[zoneIndex];

                    if (object.ReferenceEquals(zone, curZone) == false)
                    {
                        foreach (DocumentField field in fields)
                        {
                            if (field.ID != this.DocField.ID)
                            {
                                matches.Clear();

                                //
                                // Does the zone match the current field
                                // 
                                if (IdentifyEvaluator.Evaluate(zone.Text, field.IdentifyField, matches, IsExtractState(ExtractionState.ExtendedSearch)) == true)
                                {
                                    linkedZones.Remove(zone);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks each value against the field's validations, using LinkDataType instead of
        /// DataType for Expression fields whose link type is not Default. A failing value loses
        /// confidence by ValidationFactor and adds DataNotValid on its own line.
        /// </summary>
        private void DoValidate(ResultField resField)
        {
            RuleDataType dataType;

            foreach (ResultValue resValue in resField.Values)
            {
                dataType = this.DocField.DataType;
                
                if ( this.DocField.DataType == RuleDataType.Expression && this.DocField.LinkDataType != RuleDataType.Default )
                {
                    dataType = this.DocField.LinkDataType;
                }

                //
                // Do field data validations
                // 
                if (DataValidateHelper.Validate(this.DocField.DataValidations, dataType, resValue.Value) == false)
                {
                    //
                    // Drop the confidence since the regex didn't pass validation
                    // 
                    ConfidenceHelper.AdjustConfidence(resValue, ConfidenceHelper.ValidationFactor);
                    AddStatus(DataExtractStatusType.DataNotValid, resValue.Line, DiagnosticApplicableTo.Field);
                }
            }
        }
        /// <summary>
        /// Runs check-box detection on a zone not yet recognised, with parameters from the field's
        /// first CheckBox reference. Nothing happens without GetReferenceElement, without such a
        /// reference, or when the element is not exactly a CheckBoxParam. In those cases
        /// DoExtractCheckBox falls back to its unrecognised path.
        /// </summary>
        private void PreProcessCheckBoxZone(OriginalZoneCollection oZones, string imageFileName, RecZone recZone)
        {
            if (recZone.CheckboxRecognized == false && this.GetReferenceElement != null)
            {

                
                // Get the check box reference elements
                OCROMRParameters readParams = new OCROMRParameters();
                ReferenceRuleCollection checkboxReferences = GetReferenceRules(RuleReferenceType.CheckBox);

                // only the first reference element of type=checkbox is read for the given field
                if (checkboxReferences.Count > 0)
                {
                    object element = this.GetReferenceElement(checkboxReferences[0].Type, checkboxReferences[0].Name);
                    if (element.GetType() == typeof(CheckBoxParam))
                    {
                        CheckBoxParam checkboxParam = element as CheckBoxParam;
                        if (checkboxParam != null)
                        {
                            readParams.CheckboxArea = checkboxParam.CheckboxArea;
                            readParams.CheckboxAreaTolerance = checkboxParam.CheckboxAreaTolerance;
                            readParams.CheckboxRatio = checkboxParam.CheckboxRatio;
                            readParams.CheckboxRatiolTolerance = checkboxParam.CheckboxRatiolTolerance;
                            readParams.FillPercentage = checkboxParam.FillPercentage;
                            readParams.HorizontalWindowSizeX = checkboxParam.HorizontalWindowSizeX;
                            readParams.HorizontalWindowSizeY = checkboxParam.HorizontalWindowSizeY;
                            readParams.MaximumLineLength = checkboxParam.MaximumLineLength;

                            OCRProcessCheckBoxZone cbx = new OCRProcessCheckBoxZone();
                            cbx.Process(oZones, imageFileName, recZone, readParams);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Adds Blank for an empty value and DataModified when the value differs from
        /// OriginalValue; both can be added for one value, keyed by its Line.
        /// </summary>
        private void UpdateStatus(ResultValue resValue)
        {
            if (resValue.Value == string.Empty)
            {
                AddStatus(DataExtractStatusType.Blank, resValue.Line, DiagnosticApplicableTo.Field);
            }
            if (resValue.Value != resValue.OriginalValue)
            {
                AddStatus(DataExtractStatusType.DataModified, resValue.Line, DiagnosticApplicableTo.Field);
            }
        }
        /// <summary>
        /// Applies the per-value checks, then adds a field-level Blank when the field was located
        /// but produced no values.
        /// </summary>
        private void UpdateStatus(ResultField resField)
        {
            foreach (ResultValue resValue in resField.Values)
            {
                UpdateStatus(resValue);
            }
            if (resField.Values.Count == 0 && resField.FieldFound == true)
            {
                AddStatus(DataExtractStatusType.Blank, -1, DiagnosticApplicableTo.Field);
            }
        }
        

        /// <summary>
        /// Trims the cut text where the identify patterns of document fields appear inside it.
        /// Every field whose pattern matches contributes its hits, FilterMultiMatch reduces them,
        /// and the text at the location opposite the rule's is kept. ZonesCombine is raised unless
        /// both fields are compound with the same CompoundLink. Example: for this compound field
        /// with link L, a non-compound hit or a compound hit with link M raises it, while a
        /// compound hit with link L does not.
        /// </summary>
        public string DoExtendedExtractDataText(string dataText)
        {
            if ( this.GetDocumentFields != null )
            {
                MatchResults allMatches = new MatchResults();
                MatchResults newMatches = new MatchResults();
                DocumentFieldCollection fields = this.GetDocumentFields ();

                foreach ( DocumentField field in fields )
                {
                    newMatches.Clear();

                    //
                    // Evaluate the identity of the currently extracted text to determine if it needs to be
                    // trimmed
                    // 
                    if ( IdentifyEvaluator.Evaluate( dataText, field.IdentifyField, newMatches ) == true )
                    {
                        allMatches.CopyFrom( newMatches, false );

                        if ( this.DocField.Compound == false )
                        {
                            AddState( ExtractionState.ZonesCombine );
                        }
                        else if ( field.Compound == false )
                        {
                            AddState( ExtractionState.ZonesCombine );
                        }
                        // Dont combine two fields when the both have the same compound link.
                        else if ( field.CompoundLink != this.DocField.CompoundLink )
                        {
                            AddState( ExtractionState.ZonesCombine );
                        }
                    }
                }
                
                // trim front and back part
                allMatches = DataExtractHelper.FilterMultiMatch ( allMatches );

                // With no remaining hits, the text is returned unchanged.
                if ( allMatches.Count > 0 )
                {
                    RuleDataLocation nextLocation;
                    switch ( this.ExtractRule.Location )
                    {
                        case RuleDataLocation.LeftOf:
                            nextLocation = RuleDataLocation.Below;
                            break;
                        case RuleDataLocation.RightOf:
                            nextLocation = RuleDataLocation.Above;
                            break;
                        case RuleDataLocation.Above:
                        case RuleDataLocation.AboveAndLeftOf:
                            nextLocation = RuleDataLocation.Below;
                            break;
                        case RuleDataLocation.Below:
                        case RuleDataLocation.BelowAndRightOf:
                            nextLocation = RuleDataLocation.Above;
                            break;
                        default:
                            // Locations outside these six throw, so a rule with any other location
                            // fails as soon as a field's pattern is found in its text.
                            throw new ArgumentException( string.Format( "Invalid enumeration value {0}.", this.ExtractRule.Location.ToString() ), "Location" );
                    }
                    
                    dataText = DataExtractHelper.ExtractText( nextLocation, dataText, allMatches, false );
                }
            }

            return dataText;
        }

        #endregion

        #region Member Variables
        private DocumentField mDocField = null;
        private FieldDataExtractRule mExtractRule = null;
        /// <summary>
        /// Created once and reused; Extract clears it instead of replacing it, so a caller holding
        /// Statuses sees it change.
        /// </summary>
        private DataExtractStatusCollection mStatuses = new DataExtractStatusCollection();
        /// <summary>
        /// Stays Simple until DoZoneExtract first sets it.
        /// </summary>
        private RuleZoneType mCurrentZoneType = RuleZoneType.Simple;
        private GetDocumentFields mGetDocumentFields = null;
        private GetDocumentFields mGetProcessedFields = null;
        private GetReferenceElement mGetReferenceElement = null;
        /// <summary>
        /// Replaced by each Extract and extended by AddState, so flags raised during one call, such
        /// as ZonesCombine, stay visible until the next Extract.
        /// </summary>
        private ExtractionState m_ExtractState = ExtractionState.None;

        #endregion
    }
}
