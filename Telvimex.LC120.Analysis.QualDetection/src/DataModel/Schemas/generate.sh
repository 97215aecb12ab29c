#!/bin/sh
# Generates QualDetectionGeneral/QualDetectionGeneralTypes.cs and
# QualDetectionCalculated/QualDetectionCalculatedTypes.cs from the module's schemas and the common
# schemas of Telvimex.LC120.Infrastructure.Common (the ones the deserializer lists), with Mono's xsd
# tool. xsd does not resolve references between files, so the bodies of all schemas of one part are
# merged into one schema under the module's namespace first (the general and the calculated part
# share it). The enums that stand in the files QualDetectionGeneral.cs and QualDetectionCalculated.cs
# are taken out of the generated code, and so are the common types the module does not use.
set -e
cd "$(dirname "$0")"
COMMON=../../../../Telvimex.LC120.Infrastructure.Common/src/AnalysisModel/Schemas
NS=http://www.telvimex.ch/LC96QualDetectionCalculatedDataModel
TMP=$(mktemp -d)

merge() { # output, schema files...
  out=$1; shift
  {
    echo '<?xml version="1.0" encoding="utf-8"?>'
    echo "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"$NS\" targetNamespace=\"$NS\" elementFormDefault=\"qualified\">"
    for f in "$@"; do sed -n '/<xs:schema/,/<\/xs:schema>/p' "$f" | sed '1d;$d'; done
    echo '</xs:schema>'
  } > "$out"
}

# drops the given types from the generated code
generate() { # merged schema, namespace, output, types to drop...
  xsd "$1" /c /n:"$2" /o:"$TMP" > /dev/null
  src="$TMP/$(basename "$1" .xsd).cs"
  out=$3
  shift 3
  python3 - "$src" "$out" "$@" <<'PY'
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

merge "$TMP/QualDetectionGeneral.xsd" \
  QualDetectionDataModelGeneral.xsd QualDetectionDataSourceGeneral.xsd QualDetectionGeneSettingsGeneral.xsd \
  QualDetectionSettingsGeneral.xsd Base/General/*.xsd \
  $COMMON/General/AnalysisDataSource.xsd $COMMON/General/DataModelBaseGeneral.xsd $COMMON/General/DataSourceBase.xsd \
  $COMMON/General/ExtendedAnalysisDataSourceGeneral.xsd $COMMON/General/GeneSettingsGeneral.xsd $COMMON/General/ResultRowBase.xsd \
  $COMMON/General/SampleSettings.xsd $COMMON/General/TresholdGeneSettingsGeneral.xsd $COMMON/CommonTypes.xsd $COMMON/LayoutUserConfiguration.xsd
generate "$TMP/QualDetectionGeneral.xsd" Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral QualDetectionGeneral/QualDetectionGeneralTypes.cs \
  doublePointType guidListType standardPointType callType geneTypeType dataSourceBaseTypeDashStyle heatMapUserSettingsSelectedHeatMapType layoutConfigurationTypeNumberOfShownViews

merge "$TMP/QualDetectionCalculated.xsd" \
  QualDetectionDataModelCalculated.xsd QualDetectionDataSourceCalculated.xsd Base/Calculated/*.xsd \
  $COMMON/Calculated/ExtendedAnalysisDataSourceCalculated.xsd $COMMON/CommonTypes.xsd
generate "$TMP/QualDetectionCalculated.xsd" Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated QualDetectionCalculated/QualDetectionCalculatedTypes.cs \
  doublePointType guidListType standardPointType callType combinedResultTypeType

rm -r "$TMP"
