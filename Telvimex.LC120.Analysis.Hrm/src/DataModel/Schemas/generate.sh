#!/bin/sh
# Generates HrmGeneral/HrmGeneral.cs and HrmCalculated/HrmCalculated.cs from the module's schemas
# and the common schemas of Telvimex.LC120.Infrastructure.Common (the ones HrmDataModelDeserializer
# lists), with Mono's xsd tool. xsd does not resolve references between files, so the bodies of all
# schemas of one part are merged into one schema under the part's namespace first. The enums that
# stand in files of their own (groupType.cs, temperatureShiftType.cs, ...) are taken out of the
# generated code.
set -e
cd "$(dirname "$0")"
COMMON=../../../../Telvimex.LC120.Infrastructure.Common/src/AnalysisModel/Schemas
TMP=$(mktemp -d)

merge() { # namespace, output, schema files...
  ns=$1; out=$2; shift 2
  {
    echo '<?xml version="1.0" encoding="utf-8"?>'
    echo "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"$ns\" targetNamespace=\"$ns\" elementFormDefault=\"qualified\">"
    for f in "$@"; do sed -n '/<xs:schema/,/<\/xs:schema>/p' "$f" | sed '1d;$d'; done
    echo '</xs:schema>'
  } > "$out"
}

# drops the types the part does not use (and the ones that have a file of their own) from the generated code
generate() { # merged schema, namespace, output, types to drop...
  xsd "$1" /c /n:"$2" /o:"$TMP" > /dev/null
  src="$TMP/$(basename "$1" .xsd).cs"
  shift 3
  python3 - "$src" "$OUT" "$@" <<'PY'
import re, sys
src, out, drop = sys.argv[1], sys.argv[2], sys.argv[3:]
text = open(src).read().replace('\r', '').rstrip()
assert text.endswith('}')
# one block per type, each starting with its "/// <remarks/>" line at type level; the last '}' closes the namespace
blocks = re.split(r'\n(?=    /// <remarks/>\n)', text[:-1].rstrip())
kept = [b for b in blocks if not any(re.search(r'public (enum|(abstract )?partial class) %s\b' % d, b) for d in drop)]
result = '\n'.join(kept) + '\n}\n'
open(out, 'w').write(result)
PY
}

merge http://www.telvimex.ch/LC96HrmGeneralDataModel "$TMP/HrmGeneral.xsd" \
  HrmDataModelGeneral.xsd HrmDataSourceGeneral.xsd HrmSettingsGeneral.xsd Base/General/*.xsd \
  $COMMON/General/SampleSettings.xsd $COMMON/General/GeneSettingsGeneral.xsd $COMMON/General/AnalysisDataSource.xsd \
  $COMMON/General/DataSourceBase.xsd $COMMON/General/ResultRowBase.xsd $COMMON/General/DataModelBaseGeneral.xsd \
  $COMMON/CommonTypes.xsd $COMMON/LayoutUserConfiguration.xsd
OUT=HrmGeneral/HrmGeneral.cs
generate "$TMP/HrmGeneral.xsd" Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral "$OUT" \
  doublePointType guidListType standardPointType callType \
  dataSourceBaseTypeDashStyle heatMapUserSettingsSelectedHeatMapType layoutConfigurationTypeNumberOfShownViews \
  normalizationModeType temperatureShiftType

merge http://www.telvimex.ch/LC96HrmCalculatedDataModel "$TMP/HrmCalculated.xsd" \
  HrmDataModelCalculated.xsd HrmDataSourceCalculated.xsd HrmGroup.xsd Base/Calculated/*.xsd \
  $COMMON/CommonTypes.xsd
OUT=HrmCalculated/HrmCalculated.cs
generate "$TMP/HrmCalculated.xsd" Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated "$OUT" \
  doublePointType guidListType standardPointType callType groupType

rm -r "$TMP"
