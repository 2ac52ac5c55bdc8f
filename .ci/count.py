#!/usr/bin/env python3
"""Sums the xunit XML and TRX results into one line 'N passed, N failed'; a test project
that left no result counts as one failure. Exits 1 when anything failed."""
import os, sys, xml.etree.ElementTree as ET

folder, projects = sys.argv[1], sys.argv[2:]
passed = failed = 0
for proj in projects:
    name = os.path.splitext(os.path.basename(proj))[0]
    xml, trx = os.path.join(folder, name + '.xml'), os.path.join(folder, name + '.trx')
    if os.path.exists(xml):
        for a in ET.parse(xml).getroot().iter('assembly'):
            passed += int(a.get('passed', 0))
            failed += int(a.get('failed', 0)) + int(a.get('errors', 0))
    elif os.path.exists(trx):
        for c in ET.parse(trx).getroot().iter():
            if c.tag.endswith('Counters'):
                passed += int(c.get('passed', 0))
                failed += int(c.get('failed', 0)) + int(c.get('error', 0)) + int(c.get('timeout', 0))
    else:
        print(f'{name}: no test results')
        failed += 1
print(f'{passed} passed, {failed} failed')
sys.exit(1 if failed else 0)
